/*
 * Another reward tier row. It shows a localized description with the tier's money amount and
 * rebuilds its table of reward icons. It shows or hides the HasGeted marker from the tier's can
 * value. Clicks on the icons are routed back to this row's OnClick.
 */
using UnityEngine;

public class ButtonLJCZEachLevel : TabSystemButtonSpriteType
{
    public UILabel Des;

    public UITable RewardContent;

    public UITexture HasGeted;


    public ActivityLJCZRewardInfo LJCZRewardInfo;

    public void InitUI(ActivityLJCZRewardInfo item)
    {
        LJCZRewardInfo = item;

        SetDes();

        FillUITable();

        CheckIsHasGeted();
    }

    void SetDes()
    {
        Des.text = PVZ_XML_manager.getLanguageByName("@ActivityLJCZ01", LJCZRewardInfo.money);
    }

    public void CheckIsHasGeted()
    {
        if (LJCZRewardInfo == null)
        {
            return;
        }

        // Only a can value of "2" shows the marker; every other value, null included, hides it.
        if (LJCZRewardInfo.can == "2")
        {
            HasGeted.gameObject.SetActive(true);

        }
        else
        {
            HasGeted.gameObject.SetActive(false);
        }

    }

    void FillUITable()
    {
        // Clearing first lets InitUI be called again on the same row without duplicating icons.
        NGUI_manager.ClearUITable(RewardContent);

        foreach (Content item in LJCZRewardInfo.tools)
        {
            ButtonActivityTool activityTool = game_manager.Create_NGUI_Obj("ButtonActivityTool").GetComponent<ButtonActivityTool>();
            activityTool.transform.parent = RewardContent.transform;
            activityTool.transform.localScale = Vector3.one;
            activityTool.transform.localPosition = Vector3.zero;
            // Controller must already be assigned before InitUI, since its father window is handed
            // to every icon created here.
            activityTool.setFatherWindow(Controller.fatherWindow);

            activityTool.InitUI(item.id, item.num);

            activityTool.Target = gameObject;
            activityTool.methodName = "OnChoose";


            RewardContent.Reposition();
        }

    }

    /// <summary>
    /// Invoked by SendMessage from the child icons, so that tapping a reward selects this tier.
    /// </summary>
    public void OnChoose()
    {
        OnClick();
    }
}

/*
 * One reward tier row in a tab list. InitUI stores the tier data, writes the description from its
 * money and reward counts, and rebuilds the row's table of reward icons. Each icon forwards its
 * click back to this row, so tapping a reward selects the tier.
 */
using UnityEngine;

public class ButtonCZSLEachLevel : TabSystemButtonSpriteType
{
    public UILabel Des;

    public UITable RewardContent;

    public ActivityCZSLRrewadInfo CZSLRewardInfo;

    public void InitUI(ActivityCZSLRrewadInfo item)
    {
        CZSLRewardInfo = item;
        

        SetDes();

        FillUITable();

        
    }

    public void SetDes()
    {
        Des.text = PVZ_XML_manager.getLanguageByName("@ActivityCZSL01", CZSLRewardInfo.money, CZSLRewardInfo.rewarded_cnt, CZSLRewardInfo.max_reward_cnt);
    }


    void FillUITable()
    {
        // The table is cleared first so that repeated InitUI calls replace the icons rather than
        // stack them.
        NGUI_manager.ClearUITable(RewardContent);

        foreach (Content item in CZSLRewardInfo.tools)
        {
            ButtonActivityTool activityTool = game_manager.Create_NGUI_Obj("ButtonActivityTool").GetComponent<ButtonActivityTool>();
            // Controller must be assigned before InitUI runs, because every icon takes its father
            // window from Controller.fatherWindow.
            activityTool.setFatherWindow(Controller.fatherWindow);
            activityTool.transform.parent = RewardContent.transform;
            activityTool.transform.localScale = Vector3.one;
            activityTool.transform.localPosition = Vector3.zero;

            activityTool.InitUI(item.id, item.num);

            // Icons call OnChoose through SendMessage, which routes a tap on any reward to this
            // row's own OnClick.
            activityTool.Target = gameObject;
            activityTool.methodName = "OnChoose";


            RewardContent.Reposition();
        }

    }

    public void OnChoose()
    {
        OnClick();
    }


}

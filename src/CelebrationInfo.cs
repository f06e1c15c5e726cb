/*
 * Holds two plain data shapes for celebration and top-up activities, and a component that fills a
 * fixed list of activity buttons from an ActivityStateClass. SetChongZhiActivityWindow hands out
 * buttons in order: continuous login, group buy, first top-up, then the big wheel when the
 * player's has_dial_act is "1", and finally hides any left over. SetChongZhiActivityButton names
 * each button and its background sprite after the activity type, and shows or hides a count badge.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;
//庆祝活动数据结构

#region PlayerActivityData
public class PVZ_CelebrationData {
    public string url;
    public List<string> name;
}
#endregion
#region ChongZhiActivityData
//充值活动数据结构
public class PVZ_ActivityInfo
{
    public string ActivityType;
    public string ActivityCount;
}
#endregion


#region ChongZhiActivity
/// <summary>
/// 显示充值活动数量和刷新充值活动
/// </summary>
public class PVZ_ChongZhiActivity : pvz_monobase
{
    /// <summary>
    /// Buttons are filled from index 0 upward in activity order, so the list order decides which
    /// slot each present activity takes.
    /// </summary>
    public List<Transform> ActivityChongZhiButton;

    //刷新充值活动按钮
    public void SetChongZhiActivityWindow(ActivityStateClass chongZhiInfo)
    {
        if (ActivityChongZhiButton == null)
            return;
        // Index of the next free button, advanced by each shown activity; e.g. login and first
        // top-up present with no group buy fill slots 0 and 1, and the wheel would take slot 2.
        int buttonCount = 0;
        // Each check indexes the list before testing for null, so the list needs an entry for
        // every slot reached; a null slot skips the activity without advancing, and the next
        // activity tries the same slot.
        if (chongZhiInfo.conlogin != null && ActivityChongZhiButton[buttonCount] != null)
        {//启动连续登陆活动
            SetChongZhiActivityButton(ActivityChongZhiButton[buttonCount], chongZhiInfo.conlogin.can, ChongZhiActivityType.ContinueLogin);
            buttonCount++;
        }
        if (chongZhiInfo.groupbuy != null&&ActivityChongZhiButton[buttonCount]!=null)
        {//团购活动
            SetChongZhiActivityButton(ActivityChongZhiButton[buttonCount], chongZhiInfo.groupbuy.can, ChongZhiActivityType.GroupBuying);
           
            buttonCount++;
        }
        if (chongZhiInfo.first != null && ActivityChongZhiButton[buttonCount] != null)
        {//首冲有礼
            SetChongZhiActivityButton(ActivityChongZhiButton[buttonCount], chongZhiInfo.first.can, ChongZhiActivityType.FirstReward);
            buttonCount++;
        }
        // Leftover buttons are hidden only inside this check, so when every slot is already used
        // nothing is hidden.
        if (buttonCount < ActivityChongZhiButton.Count)
        {//大转盘活动
            if (game_manager.Player.has_dial_act == "1")
            {
                // The wheel passes a null count, so its badge is always hidden.
                SetChongZhiActivityButton(ActivityChongZhiButton[buttonCount], null, ChongZhiActivityType.bigwheelicon);
                buttonCount++;
            }
            for (int i = buttonCount; i < ActivityChongZhiButton.Count; i++)
            {//隐藏多余的充值活动按钮
                HideLeftButton(ActivityChongZhiButton[i]);
            }
        }
       
    }


    void HideLeftButton(Transform tran)
    {
        if (tran != null)
        {
            tran.gameObject.SetActive(false);
        }
    }

    void SetChongZhiActivityButton(Transform button,string activityCount,ChongZhiActivityType activityType)
	{
		if(button != null)
		{
            button.gameObject.SetActive(true);
            // Both the GameObject name and the background sprite name come from the enum name.
            button.gameObject.name = activityType.ToString();
            UILabel lblActivityCount = button.GetNGUIPart<UILabel>("ActivityCount");
            // Everything below, including the background sprite, is skipped when the button has no
            // ActivityCount label.
            if (lblActivityCount != null)
            {
                UISlicedSprite background = button.GetNGUIPart<UISlicedSprite>("Background");
                if (background != null)
                    background.spriteName = activityType.ToString();
                // A null, empty or "0" count hides the badge; int.Parse throws on a non-numeric
                // string.
                if (string.IsNullOrEmpty(activityCount) || int.Parse(activityCount) == 0)
                {//可以领取的数量为0
                    // A has_reward_first of "2" hides the whole first top-up button instead of
                    // only its badge.
                    if (activityType == ChongZhiActivityType.FirstReward && game_manager.Player.has_reward_first == "2")
                    {//玩家已领取首冲有礼奖励
                        button.gameObject.SetActive(false);
                    }
                    else
                    {
                        lblActivityCount.enabled = false;
                        UISlicedSprite activityCountBG = button.GetNGUIPart<UISlicedSprite>("ActivityCountBG");
                        if (activityCountBG != null)
                        {
                            // The badge background is hidden by scaling it to zero rather than
                            // deactivating it; the other branch restores a scale of 25.
                            activityCountBG.transform.localScale = Vector3.zero;
                        }
                    }
                }
                else
                {
                    lblActivityCount.enabled = true;
                    UISlicedSprite activityCountBG = button.GetNGUIPart<UISlicedSprite>("ActivityCountBG");
                    if (activityCountBG != null)
                    {
                        activityCountBG.transform.localScale = Vector3.one * 25f;
                    }
                    lblActivityCount.text = activityCount; 
                }
            }
        }
		
	}
	
}
#endregion

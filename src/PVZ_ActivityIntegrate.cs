using System.Collections.Generic;

/// <summary>
/// The window that holds the event windows. ShowRewardWindow shows the items of an event claim.
/// </summary>
public class PVZ_ActivityIntegrate : NGUI_windowBase
{
    /// <summary>
    /// Opens the reward window with the claimed items, without its share button.
    /// </summary>
    public static void ShowRewardWindow(ActivityRewardInfo rewardInfo)
    {
        List<json_battle_reward_toolinfo> toolList = new List<json_battle_reward_toolinfo>();
        if (rewardInfo != null && rewardInfo.tools != null)
        {
            foreach (Content item in rewardInfo.tools)
            {
                json_battle_reward_toolinfo toolInfo = new json_battle_reward_toolinfo();
                toolInfo.id = item.id;
                toolInfo.amount = item.num;
                toolList.Add(toolInfo);
            }
        }
        PVZ_windowbattleAward win = NGUI_manager.openWindow("PVZ_windowbattleAward").GetComponent<PVZ_windowbattleAward>();
        win.ShowShareButton(false);
        win.awardList_tool = toolList;
    }
}

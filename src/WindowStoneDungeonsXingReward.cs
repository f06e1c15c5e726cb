using UnityEngine;

/// <summary>
/// A stone chapter's star rewards (prefab "WindowStoneDungeonsXingReward"): one box per reward
/// step of the getRewardInfo reply, lit once the chapter's stars reach the step; the next box
/// not yet taken carries the arrow and its tools are listed.
/// </summary>
public class WindowStoneDungeonsXingReward : NGUI_windowBase
{
    public ButtonStoneDungeonsRewardBox[] rewardBoxes;
    public StoneDungeonsRewardTool[] rewardTools;

    public void InitUI(StoneDungeonsXingReward xingReward)
    {
        int star = (int)PVZ_XML_manager.GetValue(xingReward.star);
        StoneDungeonsXingRewardInfo next = null;
        for (int i = 0; i < rewardBoxes.Length; i++)
        {
            if (i < xingReward.info.Count)
            {
                StoneDungeonsXingRewardInfo info = xingReward.info[i];
                rewardBoxes[i].gameObject.SetActive(true);
                rewardBoxes[i].InitUI(info);
                if (star >= (int)PVZ_XML_manager.GetValue(info.cuurent))
                {
                    rewardBoxes[i].ToEnable();
                }
                if (next == null && info.is_rewarded != "1")
                {
                    next = info;
                    rewardBoxes[i].ShowArrow();
                }
            }
            else
            {
                rewardBoxes[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < rewardTools.Length; i++)
        {
            if (next != null && i < next.tools.Count)
            {
                rewardTools[i].gameObject.SetActive(true);
                rewardTools[i].InitUI(next.tools[i]);
            }
            else
            {
                rewardTools[i].gameObject.SetActive(false);
            }
        }
    }
}

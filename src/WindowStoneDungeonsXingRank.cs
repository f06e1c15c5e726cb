using UnityEngine;

/// <summary>
/// A stone chapter's star ranking (prefab "WindowStoneDungeonsXingRank"): one row per rank of the
/// getRankByCid reply, rows beyond the ranks hidden.
/// </summary>
public class WindowStoneDungeonsXingRank : NGUI_windowBase
{
    public ButtonStoneDungeonsXingRankItem[] rankItems;

    public void InitUI(StoneDungeonsXingRank xingRank)
    {
        for (int i = 0; i < rankItems.Length; i++)
        {
            if (i < xingRank.ranks.Count)
            {
                rankItems[i].gameObject.SetActive(true);
                rankItems[i].InitUI(xingRank.ranks[i]);
            }
            else
            {
                rankItems[i].gameObject.SetActive(false);
            }
        }
    }
}

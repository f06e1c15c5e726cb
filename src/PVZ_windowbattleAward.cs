/*
 * Shows battle rewards in a window: assigning awardList_tool stores the list (null becomes empty)
 * and rebuilds the table, one row per entry with the tool's icon and its name (or raw id when
 * unknown) plus the amount. Callers can merge duplicate ids first with Contrast_toolInfo, which
 * builds new entries and leaves its input unchanged. ShowShareButton toggles the share button, and
 * a click on sure hides the window.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The reward window (prefab "PVZ_windowbattleAward"): a row per reward item with its picture,
/// name and amount, set through awardList_tool after opening; sure closes it.
/// </summary>
public class PVZ_windowbattleAward : NGUI_windowBase
{
    public NGUI_buttonBase sure;
    public NGUI_buttonBase share_bt;
    public UITable awardContent;
    [HideInInspector]
    public string lastWindowName = string.Empty;
    [HideInInspector]
    public List<json_battle_reward_toolinfo> awardList_orgs = new List<json_battle_reward_toolinfo>();
    private List<json_battle_reward_toolinfo> awardTools = new List<json_battle_reward_toolinfo>();

    /// <summary>
    /// The items shown; setting the list shows its rows.
    /// </summary>
    public List<json_battle_reward_toolinfo> awardList_tool
    {
        get { return awardTools; }
        set
        {
            awardTools = value ?? new List<json_battle_reward_toolinfo>();
            ShowAwards();
        }
    }

    private void ShowAwards()
    {
        // Rows from an earlier assignment are removed first, so each assignment shows only the new
        // list.
        NGUI_manager.ClearUITable(awardContent);
        for (int i = 0; i < awardTools.Count; i++)
        {
            json_battle_reward_toolinfo award = awardTools[i];
            int id = (int)PVZ_XML_manager.GetValue(award.id);
            PVZ_Tool_info tool = PVZ_Tool_manager.getToolInfoByID(id);
            GameObject row = new GameObject(PVZ_Tools.SetNumName(i));
            row.transform.parent = awardContent.transform;
            row.transform.localScale = Vector3.one;
            UITexture icon = row.AddComponent<UITexture>();
            icon.mainTexture = PVZ_Tool_manager.GetIcoByID(id);
            UILabel label = row.AddComponent<UILabel>();
            // An id with no tool info shows the raw id, such as "12 x3".
            label.text = (tool == null ? award.id : tool.Get_name()) + " x" + award.amount;
        }
        // Lets the table lay the new rows out again on its next update.
        awardContent.repositionNow = true;
    }

    /// <summary>
    /// The reward items with each id once, the amounts of the same id added up, in first order.
    /// </summary>
    public List<json_battle_reward_toolinfo> Contrast_toolInfo(List<json_battle_reward_toolinfo> tools)
    {
        List<json_battle_reward_toolinfo> merged = new List<json_battle_reward_toolinfo>();
        if (tools == null)
        {
            return merged;
        }
        foreach (json_battle_reward_toolinfo tool in tools)
        {
            // Linear search per item, so the merge is quadratic. Example: ids a "2", b "1", a "3"
            // give a "5", b "1".
            json_battle_reward_toolinfo same = merged.Find(t => t.id == tool.id);
            if (same == null)
            {
                same = new json_battle_reward_toolinfo();
                same.id = tool.id;
                same.amount = tool.amount;
                merged.Add(same);
            }
            else
            {
                // Amounts are parsed, added as ints and stored back as text.
                same.amount = ((int)PVZ_XML_manager.GetValue(same.amount) + (int)PVZ_XML_manager.GetValue(tool.amount)).ToString();
            }
        }
        return merged;
    }

    public void ShowShareButton(bool show)
    {
        share_bt.gameObject.SetActive(show);
    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        // Only the "sure" button closes the window. The base handler has already seen every name.
        if (gameObjName == "sure")
        {
            hideWindow();
        }
    }
}

/*
 * Builds and runs a tabbed hub window. Each time its opening animation finishes, it rebuilds a
 * scrolling list of PVZ_myScholarship rows, one for each index from 0 to 8 that is not skipped,
 * and opens the sub-window for index 0. The field num holds the index of the open sub-window.
 * shuaxin uses num to close that sub-window before opening the chosen one, and the close button
 * uses it before returning to the main and title windows. openWindow and closeWindow share one
 * index-to-window mapping, and any index outside 0 to 8 does nothing in either.
 */
using pvz_draneRa;
using System.Collections.Generic;
using UnityEngine;

public class PVZ_scholarshipWindow : NGUI_windowBase
{

    /// <summary>
    /// The entries of the current opening; reopening the hub clears the earlier ones.
    /// </summary>
    public List<PVZ_myScholarship> myScholarship;

    public GameObject content;

    /// <summary>
    /// Index of the sub-window that is open now; it is reset to 0 because OnStartAnimComplete
    /// always opens index 0.
    /// </summary>
    public int num = 0;

    public UITable pg;

    public UIScrollBar n;

    protected override void begin()
    {
        base.begin();
        // Any exception from the new-player tips check is printed and swallowed, so begin still
        // completes.
        try
        {
            PVZ_NewPlayerTipsManager.CheckShowNewPlayerTips(PVZ_NewPlayerTipsManager.PlacesForNewPlayerTips.awardGet, this);
        }
        catch (System.Exception ex)
        {
            pvz_monobase.print("ERROR!!!");
            pvz_monobase.print(ex.ToString());
        }
    }

    public override void OnStartAnimComplete()
    {
        base.OnStartAnimComplete();

        // Old rows are destroyed and the list is cleared first, so reopening the hub does not add
        // a second set of rows.
        foreach (Transform child in content.transform)
        {
            Destroy(child.gameObject);
        }
        myScholarship.Clear();

        n.scrollValue = 0;

        num = 0;

        // Index 8 is always skipped, and index 5 is also skipped when
        // PVZ_inviteWindow.IsHideInvite is set, which gives 8 or 7 rows.
        for (int i = 0; i < 9; i++)
        {
            if (PVZ_inviteWindow.IsHideInvite)
            {
                //邀新玩家，商城隐藏按钮
                if (i == 8 ||i==5)
                {
                    continue;
                }
            }
            else
            {
                if (i == 8)
                {
                    continue;
                }
            }
            GameObject scholarship_obj = game_manager.Create_NGUI_Obj("PVZ_myScholarship");
            scholarship_obj.transform.parent = content.transform;
            scholarship_obj.transform.localPosition = new Vector3(0.0f, 0f, -20f);
            scholarship_obj.transform.localScale = new Vector3(1f, 1f, 1f);
            myScholarship.Add(scholarship_obj.GetComponent<PVZ_myScholarship>());
            // The loop index, not the row count, is passed in, so with index 5 hidden the rows
            // carry indices 0, 1, 2, 3, 4, 6 and 7.
            scholarship_obj.GetComponent<PVZ_myScholarship>().scholarshipinit(i);
            // Backgrounds alternate by index parity: i = 0 gives "bg_01" and i = 3 gives "bg_02".
            scholarship_obj.GetComponent<PVZ_myScholarship>().ico_BG.spriteName = "bg_0" + (i % 2 + 1);
            if (i == 0)
            {
                // Index 0 starts grey because its sub-window is opened below; shuaxin looks for
                // this exact grey to switch it back to white.
                scholarship_obj.GetComponent<PVZ_myScholarship>().ico_BG.color = new Color32(165, 165, 165, 255);
            }

            scholarship_obj.GetComponent<PVZ_myScholarship>().setFatherWindow(this);
        }

        UIDraggablePanel panel = content.transform.parent.GetComponent<UIDraggablePanel>();

        // Asks the table to lay out the newly parented rows.
        content.GetComponent<UITable>().repositionNow = true;

        openWindow(0);
        // Cleared here and set back to OutBounce in DoDisable, so every disable leaves it at
        // OutBounce for the next opening.
        windowAnim = GUI_anim_class.None;
    }

    public override void DoDisable()
    {
        base.DoDisable();
        windowAnim = GUI_anim_class.OutBounce;
    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        if (gameObjName == "close")
        {
            // Closes the open sub-window by num, then reopens the main and title windows before
            // hiding this hub.
            closeWindow(num);
            NGUI_manager.openWindow("PVZ_windowMain", null);
            NGUI_manager.openWindow("PVZ_title", null);

            // Hides this hub by finding it by name under UIScaleRoot rather than through this
            // reference.
            NGUI_manager.UIScaleRoot.transform.FindChild("PVZ_scholarshipWindow").gameObject.GetComponent<PVZ_scholarshipWindow>().hideWindow();
        }
    }

    public void shuaxin(int type)
    {
        // Choosing the index that is already open does nothing, so its sub-window is not closed
        // and reopened.
        if (num == type)
            return;
        // The current row is found by the child name "00" plus num, so num 3 gives "003"; a grey
        // tint on it is reset to white.
        string currentEntryName = "00" + num;
        if (pg.transform.FindChild(currentEntryName).GetComponent<PVZ_myScholarship>().ico_BG.color == new Color32(165, 165, 165, 255))
        {
            pg.transform.FindChild(currentEntryName).GetComponent<PVZ_myScholarship>().ico_BG.color = new Color32(255, 255, 255, 255);
        }
        // This must run before num changes, or closeWindow would target the new index and the
        // previous sub-window would stay open.
        closeWindow(num);
        num = type;
        openWindow(type);
    }

    /// <summary>
    /// Maps an index to a sub-window name and opens it; only index 0 keeps the result, so it can
    /// set this hub as the day-log window's father.
    /// </summary>
    public void openWindow(int type)
    {
        if (type == 0)
        {

            PVZ_dayLogWindow dayLogWindow = NGUI_manager.openWindow("PVZ_dayLogWindow", null).GetComponent<PVZ_dayLogWindow>();
            dayLogWindow.SetFatherWindow(this);
        }
        else if (type == 1)
        {
            NGUI_manager.openWindow("PVZ_giftsWindow", null);
        }
        else if (type == 2)
        {
            NGUI_manager.openWindow("PVZ_chargeMoneyWindow", null);
        }
        else if (type == 3)
        {
            NGUI_manager.openWindow("PVZ_limitTimeConsumeMoneyWindow", null);
        }
        else if (type == 4)
        {
            NGUI_manager.openWindow("PVZ_consumeMoneyWindow", null);
        }
        else if (type == 5)
        {
            NGUI_manager.openWindow("PVZ_inviteWindow", null);
        }
        else if (type == 6)
        {
            NGUI_manager.openWindow("PVZ_activateWindow", null);
        }
        else if (type == 7)
        {
            NGUI_manager.openWindow("PVZ_contestAwardWindow", null);
        }
        else if (type == 8)
        {
            NGUI_manager.openWindow("PVZ_friendAwardWindow", null);
        }
    }

    /// <summary>
    /// Mirrors openWindow: each sub-window is found by name under UIScaleRoot and hidden, so the
    /// target must already exist there.
    /// </summary>
    public void closeWindow(int type)
    {
        if (type == 0)
        {
            NGUI_manager.UIScaleRoot.transform.FindChild("PVZ_dayLogWindow").gameObject.GetComponent<PVZ_dayLogWindow>().hideWindow();
        }
        else if (type == 1)
        {
            NGUI_manager.UIScaleRoot.transform.FindChild("PVZ_giftsWindow").gameObject.GetComponent<PVZ_giftsWindow>().hideWindow();
        }
        else if (type == 2)
        {
            NGUI_manager.UIScaleRoot.transform.FindChild("PVZ_chargeMoneyWindow").gameObject.GetComponent<PVZ_chargeMoneyWindow>().hideWindow();
        }
        else if (type == 3)
        {
            NGUI_manager.UIScaleRoot.transform.FindChild("PVZ_limitTimeConsumeMoneyWindow").gameObject.GetComponent<PVZ_limitChargeMoneyWindow1>().hideWindow();
        }
        else if (type == 4)
        {
            NGUI_manager.UIScaleRoot.transform.FindChild("PVZ_consumeMoneyWindow").gameObject.GetComponent<PVZ_consumeMoneyWindow>().hideWindow();
        }
        else if (type == 5)
        {
            NGUI_manager.UIScaleRoot.transform.FindChild("PVZ_inviteWindow").gameObject.GetComponent<PVZ_inviteWindow>().hideWindow();
        }
        else if (type == 6)
        {
            NGUI_manager.UIScaleRoot.transform.FindChild("PVZ_activateWindow").gameObject.GetComponent<PVZ_activateWindow>().hideWindow();
        }
        else if (type == 7)
        {
            NGUI_manager.UIScaleRoot.transform.FindChild("PVZ_contestAwardWindow").gameObject.GetComponent<PVZ_contestAward>().hideWindow();
        }
        else if (type == 8)
        {
            NGUI_manager.UIScaleRoot.transform.FindChild("PVZ_friendAwardWindow").gameObject.GetComponent<PVZ_fiendAwardWindow>().hideWindow();
        }
    }
}

/// <summary>
/// Holds one gift entry; every field is a string except the storeObject list.
/// </summary>
public struct PVZ_giftsClass
{
    public string type;
    public string getType;
    public string money;
    public string start;
    public string end;
    public string actived;
    public string curMoney;
    public List<storeObjectClass> storeObject;
}

/// <summary>
/// Holds a limited-time entry; every field is a string except the reward list.
/// </summary>
public struct PVZ_limitTimeClass
{
    public string start;
    public string end;
    public List<Reward> reward;
    public string actived;
    public string acc_money;
    public string has_reward;
}


/// <summary>
/// Holds one limited-time reward tier; every field is a string except the content list.
/// </summary>
public struct PVZ_limitTimeRewardClass
{
    public string money;
    public List<Content> content;
    public string can_reward;
    public string is_rewarded;
    public string start;
    public string end;
    public string acc_money;
}

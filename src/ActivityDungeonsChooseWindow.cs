/*
 * Lists the activity dungeons sent by the server and opens the next window when one is chosen.
 * SetActivityDungeonsWindow clones an interactive ActivityDungeonItem for each entry in state "2"
 * and a plain placeholder for every other entry. The items send their requests with this window as
 * the receiver. Event_NetMessage routes each reply by node ID: 1 opens the chapter window and 2
 * opens the timed gate window, each after hiding this window's father. The challenge count of
 * activity "2" is kept for the gate window, and ResourceReady is set again when a reply fails its
 * check or the closing animation ends.
 */
using UnityEngine;
using System;
using LitJson;

public class ActivityDungeonsChooseWindow : NGUI_windowBase 
{
    public ActivityDungeonItem OpenedActivity;
    public GameObject NotOpenedActivity;
    public Transform ItemParent;
    bool isNeedScollView = false;

    int maxAttackTimes = 0;
    protected override void begin()
    {
        base.begin();
    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        // Only the close button sets DestroyWhenClose; other buttons leave it unchanged.
        if (gameObjName == "ButtonClose")
        {
            DestroyWhenClose = true;
        }
    }

    /// <summary>
    /// 活动副本
    /// </summary>
    public void SetActivityDungeonsWindow(ActiveFuBenInfoJsonDatas data)
    {
        // Clones are named by counters: opened ones from "10" upward and the rest from "90"
        // upward. ActivityDungeonItem stores the clicked clone's name statically.
        int openedIndex = 10;
        int closedIndex = 90;
        // This is decided before any item is built, because AddOpenedActivityFuben reads it. With
        // five or more entries, opened items keep their drag component so the list can scroll;
        // with four or fewer, dragging is switched off.
        if (data.datas.Count > 4)
        {
            isNeedScollView = true;
        }
        foreach (var activity in data.datas)
        {
            if(activity.state == "2")
            {
                AddOpenedActivityFuben(openedIndex++, activity);
            }
            else 
            {
                AddNotOpenedActivity(closedIndex++);
            }

            // The count of activity "2" is later passed to the gate window as its maximum attack
            // count. Convert.ToInt32 throws if the count is not numeric.
            if (activity.id == "2")
            {
                maxAttackTimes = Convert.ToInt32(activity.count);
            }
        }
    }

    private void AddNotOpenedActivity(int id)
    {
        if (NotOpenedActivity != null)
        {
            GameObject newItem = Instantiate(NotOpenedActivity) as GameObject;
            if (newItem != null && ItemParent != null)
            {
                newItem.SetActive(true);
                newItem.name = id.ToString();
                // Reparented first, so the position and scale are taken under the parent.
                newItem.transform.parent = ItemParent;
                newItem.transform.localPosition = new Vector3(0, 0, -30);
                newItem.transform.localScale = Vector3.one;
            }
        }
    }

    public static string TimeFuBenCount = null;
    public static string GetTimeFuBenCount()
    {
        return TimeFuBenCount;
    }
    public static void SetTimeFuBenCount(string count)
    {
        TimeFuBenCount = count;
    }
    private void AddOpenedActivityFuben(int id,ActivityFubenInfoJsonData data)
    {
        if (OpenedActivity != null)
        {
            GameObject newItem = Instantiate(OpenedActivity.gameObject) as GameObject;
            if (newItem != null && ItemParent != null)
            {
                newItem.SetActive(true);
                newItem.name = id.ToString();
                newItem.transform.parent = ItemParent;
                newItem.transform.localPosition = new Vector3(0, 0, -30);
                newItem.transform.localScale = Vector3.one;

                if (!isNeedScollView)
                {
                    UIDragPanelContents drag = newItem.GetComponent<UIDragPanelContents>();
                    if(drag != null)
                    {
                        drag.enabled = false;
                    }
                }

                ActivityDungeonItem itemscript = newItem.GetComponent<ActivityDungeonItem>();
                if (itemscript != null)
                {
                    itemscript.SetOpenedActiveItem(data, this);
                    // After the loop, the static count holds the count of the last opened activity
                    // added.
                    SetTimeFuBenCount(data.count);
                    countnow = GetTimeFuBenCount();
                    if(countnow != data.count)
                    {
                        SetTimeFuBenCount(data.count);
                    }
                    

                }
            }
        }
    }
    string countnow;
    

    
    /// <summary>
    /// Hides the father window, not this one.
    /// </summary>
    public void HideDungeonsChooseWindow()
    {
        if (fatherWindow != null)
        {
            fatherWindow.hideWindow();
        }
    }

    public override void OnOverAnimComplete()
    {
        // Turns resource loading back on after a clicked item turned it off before its request.
        PVZ_networkManager.ResourceReady = true;
        base.OnOverAnimComplete();
    }

    private void OpenActivityChapterWindow(string str)
    {
        if (string.IsNullOrEmpty(str))return;
        // Any exception from parsing or from building the chapter window is printed and not
        // rethrown.
        try
        {
            HideDungeonsChooseWindow();
            ActivityChapterJsonData jsondata = JsonMapper.ToObject<ActivityChapterJsonData>(str);
            GameObject windowObject = NGUI_manager.openWindow("WindowActivityDungeonsChapter", null);
            if (windowObject != null)
            {
                WindowActivityDungeonsChapter window = windowObject.GetComponent<WindowActivityDungeonsChapter>();
                if (window != null)
                {
                    window.SetFatherWindow(this);
                    // The 1 passed here matches the id of activity "1", whose request produced
                    // this reply.
                    window.SetActivityDungeonsChapter(jsondata, 1);
                }
            }
        }
        catch (Exception ex)
        {
            pvz_monobase.print(ex.Message);
        }
        
    }

    private void OpenTimeActivityDungeonsWindow(string str)
    {
        if(string.IsNullOrEmpty(str))return;
        try
        {
            HideDungeonsChooseWindow();
            ActivityGateJsonDatas jsondata = JsonMapper.ToObject<ActivityGateJsonDatas>(str);
            GameObject windowObject = NGUI_manager.openWindow("WindowActivityDungeonsGate", null);
            if (windowObject != null)
            {
                WindowActivityDungeonsGate window = windowObject.GetComponent<WindowActivityDungeonsGate>();
                if (window != null)
                {
                    window.SetFatherWindow(this);
                    // Passes 2 as this dungeon's id, together with the attack count taken from
                    // activity "2".
                    window.SetActivityDungeonsGate(jsondata, 2,maxAttackTimes);
                }
            }
        }
        catch (Exception ex)
        {
            pvz_monobase.print(ex.Message);
        }
    }

    public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
    {
        base.Event_NetMessage(netNode, state);
        Debug.LogError(netNode.ID + "  --- " + netNode.netNode.text);
        // A reply that fails the check sets ResourceReady again and opens nothing. Node IDs are
        // the activity ids parsed in ActivityDungeonItem.
        if (!checkReturnData(netNode))
        {
            PVZ_networkManager.ResourceReady = true;
            return;
        }
        if (netNode.ID == 1)
        {
            OpenActivityChapterWindow(netNode.netNode.text);
        }
        else if(netNode.ID == 2)
        {
            OpenTimeActivityDungeonsWindow(netNode.netNode.text);
        }
    }
}

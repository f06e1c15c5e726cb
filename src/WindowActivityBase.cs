/*
 * Shared base for activity windows that have a Current and a Last tab. Subclasses build the
 * request URLs and draw the data. This class routes tab clicks to the matching request and passes
 * each "GetActivityData" reply to the current or last view. tempActivityType records which tab
 * asked. It is copied into activityType only when the reply arrives, so the drawn view and later
 * reward requests follow the data actually on screen.
 */
using UnityEngine;

public abstract class WindowActivityBase : NGUI_windowBase
{
    protected ActivityType activityType;

    /// <summary>
    /// Holds the view requested by the last tab click until its reply comes back.
    /// </summary>
    protected ActivityType tempActivityType;

    public TabSystemController ActivityTypeTabSystem;

    public ActivityTimeStateManager activityTimeStateManager;

    protected override void begin()
    {
        base.begin();

        // Opening the window fetches current data and selects the Current tab.
        SendGetCurrentActivityRequest();

        ActivityTypeTabSystem.SetCurrentTabWithName("ButtonCurrent");
    }



    public abstract void SendGetCurrentActivityRequest();

    public abstract void SendGetLastActivityRequest();


    public abstract void ShowCurrentActivityUI(WWW netNode);

    public abstract void ShowLastActivityUI(WWW netNode);

    public abstract void CheckIsHasOld();

    /// <summary>
    /// Cuts the cookie parameter and everything after it before a URL is logged, so
    /// ".../api?m=guide&amp;pvz_ios_cookie=X" prints as ".../api?m=guide". Null or empty input is
    /// returned unchanged.
    /// </summary>
    protected static string HideCookie(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return url;
        }

        int index = url.IndexOf("&pvz_ios_cookie=");
        return index < 0 ? url : url.Substring(0, index);
    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);

        switch (gameObjName)
        {
            case "ButtonCurrent":
                tempActivityType = ActivityType.Current;
                SendGetCurrentActivityRequest();
                break;
            case "ButtonLast":
                tempActivityType = ActivityType.Last;
                SendGetLastActivityRequest();
                break;

            default:
                break;
        }
    }

    public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
    {
        base.Event_NetMessage(netNode, state);

        if (!checkReturnData(netNode))
        {
            return;
        }

        // Only data replies created by this window are handled here. Subclasses handle their own
        // reward replies in overrides that call this first.
        if (netNode.description == "GetActivityData" && (netNode.GetFather() == this))
        {
            pvz_monobase.print(netNode.netNode.text);

            activityType = tempActivityType;
            if (activityType == ActivityType.Current)
            {
                ShowCurrentActivityUI(netNode.netNode);
            }
            else if (activityType == ActivityType.Last)
            {
                ShowLastActivityUI(netNode.netNode);
            }
        }
    }
}

/*
 * Window for a single claimable reward activity. It fetches current or last data through getlibao
 * with par[] "0" or "1". It fills three description labels and a reward icon table, and tracks the
 * claims left in CanGetRewardCount. The claim button sends setlibao for the view on screen. Each
 * successful reply lowers the count locally, refreshes the button and label, shows the reward
 * window and asks the game manager to update activity state. Every request clears the network
 * manager's node list before queueing its own node.
 */
using UnityEngine;
using System;

public class WindowActivityCZLB : WindowActivityBase
{
    public UITable ContentRoot;

    /// <summary>
    /// Holds the last parsed reply. CheckIsHasOld, CutCanGetRewardCount and the label texts read
    /// it, so they only work after a Show call has run.
    /// </summary>
    ActivityCZLBClass czlb;

    /// <summary>
    /// Claims left, parsed from can_reward_cnt. It drives both the claim button state and the
    /// remaining count shown in DesLabel02.
    /// </summary>
    public int CanGetRewardCount;
    public UILabel DesLabel01;
    public UILabel DesLabel02;
    public UILabel DesLabel03;

    public UIButton GetReward;
    public override void SendGetCurrentActivityRequest()
    {
        // par[] "0" asks for current data and "1" (below) for last data. Both replies carry the
        // description GetActivityData, which the base class routes using tempActivityType.
        string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?" + "m=guide" + "&a=getlibao" + "&par[]=" + "0" + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
        PVZ_netNode_ctrl netNode = PVZ_networkManager.createNetNode(this, "GetActivityData", -1, url);
        PVZ_networkManager.setFullScreentLoading(false);
        PVZ_networkManager.CleanNetNodeList();
        PVZ_networkManager.addNetNodeToList(netNode);
        PVZ_networkManager.beginNetNodeList();

        pvz_monobase.print(HideCookie(url));
    }

    public override void SendGetLastActivityRequest()
    {
        string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?" + "m=guide" + "&a=getlibao" + "&par[]=" + "1" + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
        PVZ_netNode_ctrl netNode = PVZ_networkManager.createNetNode(this, "GetActivityData", -1, url);
        PVZ_networkManager.setFullScreentLoading(false);
        PVZ_networkManager.CleanNetNodeList();
        PVZ_networkManager.addNetNodeToList(netNode);
        PVZ_networkManager.beginNetNodeList();

        pvz_monobase.print(HideCookie(url));
    }

    public override void ShowCurrentActivityUI(WWW netNode)
    {
        czlb = PVZ_jsonManager.MapToActivityCZLBClass(netNode.text);


        // int.Parse throws if can_reward_cnt is not a number, and this happens before any part of
        // the UI is updated.
        CanGetRewardCount = int.Parse(czlb.reward_info.can_reward_cnt);
        activityTimeStateManager.InitUI(czlb.start, czlb.end, czlb.status);
        ResetGetRewardButtonState();
        // Only the current view updates whether the Last tab is enabled.
        CheckIsHasOld();

        activityType = ActivityType.Current;


        DesLabel01.text = PVZ_XML_manager.getLanguageByName("@ActivityCZLB02", czlb.reward_info.to_money, czlb.reward_info.give_money);

        // When total_reward_cnt is "0", a separate text is used that receives reward_total and a
        // literal "0" instead of the remaining and total counts.
        if (czlb.reward_info.total_reward_cnt == "0")
        {
            DesLabel02.text = PVZ_XML_manager.getLanguageByName("@ActivityCZLB05", czlb.reward_info.reward_total,"0");
        }
        else
        {
            DesLabel02.text = PVZ_XML_manager.getLanguageByName("@ActivityCZLB03", czlb.reward_info.reward_total, CanGetRewardCount.ToString(), czlb.reward_info.total_reward_cnt);
        }

        DesLabel03.text = PVZ_XML_manager.getLanguageByName("@ActivityCZLB04");



        // Icons from an earlier reply are destroyed first, so switching between tabs does not
        // stack reward icons.
        foreach (ButtonActivityTool buttonActivityTool in ContentRoot.GetComponentsInChildren<ButtonActivityTool>())
        {
            NGUITools.Destroy(buttonActivityTool.gameObject);
        }

        foreach (Content item in czlb.reward_info.tools)
        {
            ButtonActivityTool activityTool = game_manager.Create_NGUI_Obj("ButtonActivityTool").GetComponent<ButtonActivityTool>();
            activityTool.transform.parent = ContentRoot.transform;
            activityTool.transform.localScale = Vector3.one;
            activityTool.transform.localPosition = Vector3.zero;
            // Target stays unset here, so DoClickEvent returns at once for these icons.
            activityTool.setFatherWindow(this);

            activityTool.InitUI(item.id, item.num);


            ContentRoot.Reposition();
        }


    }

    public override void ShowLastActivityUI(WWW netNode)
    {
        czlb = PVZ_jsonManager.MapToActivityCZLBClass(netNode.text);

        CanGetRewardCount = int.Parse(czlb.reward_info.can_reward_cnt);
        activityTimeStateManager.InitUI(czlb.start, czlb.end, czlb.status);
        ResetGetRewardButtonState();


        activityType = ActivityType.Last;

        // The last view shows czlb.close in place of the to_money and give_money text.
        DesLabel01.text = PVZ_XML_manager.getLanguageByName("@ActivityGeneral03", czlb.close);
        if (czlb.reward_info.total_reward_cnt == "0")
        {
            DesLabel02.text = PVZ_XML_manager.getLanguageByName("@ActivityCZLB05", czlb.reward_info.reward_total, "0");
        }
        else
        {
            DesLabel02.text = PVZ_XML_manager.getLanguageByName("@ActivityCZLB03", czlb.reward_info.reward_total, CanGetRewardCount.ToString(), czlb.reward_info.total_reward_cnt);
        }
        DesLabel03.text = PVZ_XML_manager.getLanguageByName("@ActivityCZLB04");


        foreach (ButtonActivityTool buttonActivityTool in ContentRoot.GetComponentsInChildren<ButtonActivityTool>())
        {
            NGUITools.Destroy(buttonActivityTool.gameObject);
        }

        foreach (Content item in czlb.reward_info.tools)
        {
            ButtonActivityTool activityTool = game_manager.Create_NGUI_Obj("ButtonActivityTool").GetComponent<ButtonActivityTool>();
            activityTool.transform.parent = ContentRoot.transform;
            activityTool.transform.localScale = Vector3.one;
            activityTool.transform.localPosition = Vector3.zero;
            activityTool.setFatherWindow(this);


            activityTool.InitUI(item.id, item.num);

            ContentRoot.Reposition();
        }
    }

    public override void CheckIsHasOld()
    {
        // Only "true" or "false", in any letter case, toggles the Last tab; other values leave it
        // as it was. A null has_old throws on ToLower.
        string hasOld = czlb.has_old.ToLower();

        if (hasOld == "true")
        {
            ActivityTypeTabSystem.EnableTabWithName("ButtonLast");
        }
        else if (hasOld == "false")
        {
            ActivityTypeTabSystem.DisableTabWithName("ButtonLast");
        }
    }

    void SendGetRewardRequest()
    {
        // Claims target the view currently on screen. activityType changes only when data arrives,
        // so claiming right after a tab click still uses the previously shown view.
        string activityTypeIndex = string.Empty;

        if (activityType == ActivityType.Current)
        {
            activityTypeIndex = "0";
        }
        else
        {
            activityTypeIndex = "1";
        }

        string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?" + "m=guide" + "&a=setlibao" + "&par[]=" + activityTypeIndex + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
        PVZ_netNode_ctrl netNode = PVZ_networkManager.createNetNode(this, "setLibao", -1, url);
        PVZ_networkManager.setFullScreentLoading(false);
        PVZ_networkManager.CleanNetNodeList();
        PVZ_networkManager.addNetNodeToList(netNode);
        PVZ_networkManager.beginNetNodeList();

        pvz_monobase.print(HideCookie(url));
    }


    /// <summary>
    /// With at least one claim left, the button gets the normal sprite and an active collider.
    /// Otherwise it gets the grey sprite and the collider is disabled, so it cannot be pressed.
    /// </summary>
    void ResetGetRewardButtonState()
    {
        if (CanGetRewardCount > 0)
        {
            GetReward.GetComponentInChildren<UISlicedSprite>().spriteName = "button";
            GetReward.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            GetReward.GetComponentInChildren<UISlicedSprite>().spriteName = "botton1g";
            GetReward.GetComponent<BoxCollider>().enabled = false;
        }

    }

    void CutCanGetRewardCount()
    {
        // The count is lowered locally without refetching: a count of 2 becomes 1, and DesLabel02
        // is redrawn with the new remaining count.
        CanGetRewardCount -= 1;

        DesLabel02.text = PVZ_XML_manager.getLanguageByName("@ActivityCZLB03", czlb.reward_info.reward_total, CanGetRewardCount.ToString(), czlb.reward_info.total_reward_cnt);
    }

    public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
    {
        base.Event_NetMessage(netNode, state);

        if (!checkReturnData(netNode))
        {
            return;
        }


        if (netNode.description == "setLibao" && (netNode.GetFather() == this))
        {
            // The count must drop before the button is reset, so that claiming the last reward
            // greys the button out.
            CutCanGetRewardCount();
            ResetGetRewardButtonState();
            ActivityRewardInfo rewardInfo =  PVZ_jsonManager.MapToActivityRewardInfo(netNode.netNode.text);
            PVZ_ActivityIntegrate.ShowRewardWindow(rewardInfo);

            game_manager.gameManager.UpdateActivityState(null);
        }

    }

    public override void buttonEventBase(string gameObjName)
    {
        // The base call handles the Current and Last tab buttons; only the pay and claim buttons
        // are added here.
        base.buttonEventBase(gameObjName);
        switch (gameObjName)
        {
            case "ButtonAddMoney":
                NGUI_manager.openWindow("PVZ_window_pay", null);
                break;
            case "ButtonGetReward":
                SendGetRewardRequest();
                break;
            default:
                break;
        }
    }
}

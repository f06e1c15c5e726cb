/*
 * Shows an activity's reward tiers as tabs and claims the selected tier's reward.
 * SendGetCurrentActivityRequest and SendGetLastActivityRequest fetch data with par 0 or 1 under
 * the description "GetActivityData". The Show methods parse that data into XSCZ, then set the time
 * state, the "ButtonLast" tab, the description text and the tier tabs, and select a claimable
 * tier. The claim button sends a "getLibao" request. Event_NetMessage handles its reply by marking
 * the tier claimed and selecting again. The claim button is enabled only while the selected tier's
 * can value is "1".
 */
using UnityEngine;

public class WindowActivityXSCZ : WindowActivityBase
{
    ActivityXSCZClass XSCZ;

    public UILabel Des;
    public UITable ContentRoot;
    public TabSystemController LevelTabSystem;
    public UIButton getReward;

    /// <summary>
    /// Null when no tab is selected or the current tab is of another type.
    /// </summary>
    public ButtonXSCZEachLevel CurrentXSCZEachLevel
    {
        get
        {
            if(LevelTabSystem.CurrentTab is ButtonXSCZEachLevel)
            {
                return (ButtonXSCZEachLevel)LevelTabSystem.CurrentTab;
            }
            return null;
        }
    }

    /// <summary>
    /// Tabs are built from the end of reward_info, so the last entry is named with index 0. With 3
    /// entries, [2] gets name 0, [1] name 1 and [0] name 2. ChooseCanGet depends on this same
    /// mapping.
    /// </summary>
    void InitEachLevel()
    {
        // Both Show methods call this on every load, so old tabs and children are cleared first to
        // avoid duplicates.
        LevelTabSystem.ClearTab();
        NGUI_manager.ClearUITable(ContentRoot);

        int curName = 0;

        for(int i = XSCZ.reward_info.Count - 1; i > -1; i--)
        {
            ButtonXSCZEachLevel eachBox = game_manager.Create_NGUI_Obj("ButtonXSCZEachLevel").GetComponent<ButtonXSCZEachLevel>();
            eachBox.transform.parent = ContentRoot.transform;
            eachBox.transform.localPosition = Vector3.zero;
            eachBox.transform.localScale = Vector3.one;
            eachBox.name = PVZ_Tools.SetNumName(curName);
            curName++;

            LevelTabSystem.AddTab(eachBox);
            eachBox.Controller = LevelTabSystem;

            eachBox.InitUI(XSCZ.reward_info[i]);
        }

        // Invoke finds Reposition by name, so renaming that method would silently stop the table
        // layout.
        Invoke("Reposition", 0.1F);
    }

    public void Reposition()
    {
        ContentRoot.Reposition();
    }
    
	public override void SendGetCurrentActivityRequest()
    {
        string path = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=guide&a=getSumtimeAct&par[]=0&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;

        PVZ_netNode_ctrl node = PVZ_networkManager.createNetNode(this, "GetActivityData", -1, path);
        PVZ_networkManager.setFullScreentLoading(false);

        PVZ_networkManager.CleanNetNodeList();
        PVZ_networkManager.addNetNodeToList(node);
        PVZ_networkManager.beginNetNodeList();

        print(path);
    }

    public override void SendGetLastActivityRequest()
    {
        string path = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=guide&a=getSumtimeAct&par[]=1&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;

        PVZ_netNode_ctrl node = PVZ_networkManager.createNetNode(this, "GetActivityData", -1, path);
        PVZ_networkManager.setFullScreentLoading(false);

        PVZ_networkManager.CleanNetNodeList();
        PVZ_networkManager.addNetNodeToList(node);
        PVZ_networkManager.beginNetNodeList();

        print(path);
    }

    /// <summary>
    /// XSCZ must be assigned first because CheckIsHasOld, InitEachLevel and ChooseCanGet all read
    /// it.
    /// </summary>
    public override void ShowCurrentActivityUI(WWW netNode)
    {
        XSCZ = PVZ_jsonManager.MapToActivityXSCZClass(netNode.text);
        activityTimeStateManager.InitUI(XSCZ.start, XSCZ.end, XSCZ.status);
        CheckIsHasOld();

        this.Des.text = PVZ_XML_manager.getLanguageByName("@ActivityXSCZ01", XSCZ.topup_total, string.Empty, string.Empty, string.Empty, string.Empty);

        InitEachLevel();

        ChooseCanGet();
    }

    public override void ShowLastActivityUI(WWW netNode)
    {
        XSCZ = PVZ_jsonManager.MapToActivityXSCZClass(netNode.text);
        activityTimeStateManager.InitUI(XSCZ.start, XSCZ.end, XSCZ.status);
        CheckIsHasOld();

        this.Des.text = PVZ_XML_manager.getLanguageByName("@ActivityGeneral03", XSCZ.close, string.Empty, string.Empty, string.Empty, string.Empty);

        InitEachLevel();
        ChooseCanGet();
    }

    /// <summary>
    /// The check ignores case. A null value disables the "ButtonLast" tab, while any text other
    /// than true or false leaves the tab as it was.
    /// </summary>
    public override void CheckIsHasOld()
    {
        if(this.XSCZ.has_old == null)
        {
            ActivityTypeTabSystem.DisableTabWithName("ButtonLast");
            return;
        }

        string hasOld = this.XSCZ.has_old.ToLower();

        if(hasOld == "true")
        {
            ActivityTypeTabSystem.EnableTabWithName("ButtonLast");
        }
        else if(hasOld == "false")
        {
            ActivityTypeTabSystem.DisableTabWithName("ButtonLast");
        }
    }

    void SendGetRewardRequest()
    {
        string activityTypeIndex = string.Empty;
        // Sends "0" for the current activity and "1" otherwise, matching the par value used to
        // fetch it.
        if (this.activityType == ActivityWindowType.Current)
        {
            activityTypeIndex = "0";
        }
        else
        {
            activityTypeIndex = "1";
        }

        string rewardType = string.Empty;

        // With no tier selected rewardType stays empty and the request is sent without a tier type.
        if(CurrentXSCZEachLevel != null)
        {
            rewardType = CurrentXSCZEachLevel.XSCZRewardInfo.type;
        }
        
        string path = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=guide&a=getSumtimeReward&par[]=" + activityTypeIndex + "&par[]=" + rewardType + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;

        PVZ_netNode_ctrl node = PVZ_networkManager.createNetNode(this, "getLibao", -1, path);
        PVZ_networkManager.setFullScreentLoading(false);

        PVZ_networkManager.CleanNetNodeList();
        PVZ_networkManager.addNetNodeToList(node);
        PVZ_networkManager.beginNetNodeList();

        print(path);
    }

    /// <summary>
    /// Tab 0 is selected as the default. The loop then walks reward_info in the same reverse order
    /// as InitEachLevel, so curName equals the tab name. With 3 entries where only [1] has can "1",
    /// i=2 gives name 0 with no match and i=1 gives name 1, which is selected. If no entry matches,
    /// tab 0 stays selected.
    /// </summary>
    void ChooseCanGet()
    {
        LevelTabSystem.SetCurrentTabWithName(PVZ_Tools.SetNumName(0));

        int curName = 0;

        for (int i = XSCZ.reward_info.Count - 1; i > -1; i--)
        {
            if(XSCZ.reward_info[i].can == "1")
            {
                string tabName = PVZ_Tools.SetNumName(curName);

                LevelTabSystem.SetCurrentTabWithName(tabName);
                break;
            }
            curName++;
        }
        SetGetRewardButtonState();
    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);

        switch (gameObjName)
        {
            case "ButtonGetReward":
                SendGetRewardRequest();
                break;

            case "ButtonAddMoney":
                NGUI_manager.openWindow("PVZ_window_pay");
                break;

            // Any other name, such as a tier tab's name, refreshes the claim button for the newly
            // selected tier.
            default:
                SetGetRewardButtonState();
                break;
        }
    }

    public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
    {
        base.Event_NetMessage(netNode, state);

        if(!checkReturnData(netNode))
        {
            return;
        }

        // Both the description and the father are checked, so "getLibao" replies meant for other
        // windows are ignored.
        if(netNode.description == "getLibao" && netNode.GetFather() == this)
        {
            print(netNode.netNode.text);
            ActivityRewardInfo rewardInfo = PVZ_jsonManager.MapToActivityRewardInfo(netNode.netNode.text);

            PVZ_ActivityIntegrate.ShowRewardWindow(rewardInfo);

            // Setting can to "2" locally stops ChooseCanGet from picking this tier again until the
            // data is fetched again.
            CurrentXSCZEachLevel.XSCZRewardInfo.can = "2";
            CurrentXSCZEachLevel.CheckBoxState();

            // Passing the tab's own name goes through the same path as clicking that tab, so the
            // default branch refreshes the claim button.
            buttonEventBase(CurrentXSCZEachLevel.name);

            ChooseCanGet();

            game_manager.gameManager.UpdateActivityState(null);
        }
    }

    /// <summary>
    /// Turning off the collider blocks clicks, and the sprite is swapped along with it. Every state
    /// other than can "1" uses "botton1g".
    /// </summary>
    public void SetGetRewardButtonState()
    {
        if(CurrentXSCZEachLevel == null)
        {
            getReward.GetComponent<BoxCollider>().enabled = false;
            getReward.GetComponentInChildren<UISprite>().spriteName = "botton1g";
            return;
        }

        if(CurrentXSCZEachLevel.XSCZRewardInfo.can == "1")
        {
            getReward.GetComponent<BoxCollider>().enabled = true;
            getReward.GetComponentInChildren<UISprite>().spriteName = "button";
        }
        else
        {
            getReward.GetComponent<BoxCollider>().enabled = false;
            getReward.GetComponentInChildren<UISprite>().spriteName = "botton1g";
        }
    }
}

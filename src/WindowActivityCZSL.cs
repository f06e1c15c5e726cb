/*
 * Window for a tiered reward activity. It fetches current or last data through getCurAccSmall. It
 * builds one ButtonCZSLEachLevel tab per tier in reverse list order, then selects the first tier
 * whose can is "1". The claim button sends setAccSmall with the view index and the selected tier's
 * type. On reply it shows the rewards, refetches the same view so every tier redraws, and updates
 * activity state.
 */
using UnityEngine;
using System;

public class WindowActivityCZSL : WindowActivityBase
{
    public UITable ContentRoot;

    public TabSystemController LevelTabSystem;

    public UILabel Des;

    public UIButton getReward;

    ActivityCZSLClass CZSL;

    /// <summary>
    /// Null when no tab is selected or the selected tab is not a tier row.
    /// </summary>
    public ButtonCZSLEachLevel CurrentCZSLEachLevel
    {
        get
        {
            if (LevelTabSystem.CurrentTab is ButtonCZSLEachLevel)
            {
                return LevelTabSystem.CurrentTab as ButtonCZSLEachLevel;
            }
            else
            {
                return null;
            }

        }
    }

    void InitEachLevel()
    {
        // Both the tab list and the table are cleared, so a refetch replaces the tiers instead of
        // adding to them.
        LevelTabSystem.ClearTab();

        NGUI_manager.ClearUITable(ContentRoot);

        int i = 0;
        // Walks the tiers from the last one down while i counts display position. With 3 tiers,
        // reward_info[2] is named for 0, [1] for 1 and [0] for 2; ChooseCanGet relies on this
        // mapping.
        for (int index = CZSL.reward_info.Count - 1; index > -1; index--)
        {
            ButtonCZSLEachLevel czslEachLevel = game_manager.Create_NGUI_Obj("ButtonCZSLEachLevel").GetComponent<ButtonCZSLEachLevel>();

            czslEachLevel.transform.parent = ContentRoot.transform;
            czslEachLevel.transform.localPosition = Vector3.zero;
            czslEachLevel.transform.localScale = Vector3.one;
            czslEachLevel.name = PVZ_Tools.SetNumName(i);
            i++;

            LevelTabSystem.AddTab(czslEachLevel);
            // Controller is set before InitUI because the row reads Controller.fatherWindow while
            // it creates its reward icons.
            czslEachLevel.Controller = LevelTabSystem;


            czslEachLevel.InitUI(CZSL.reward_info[index]);
        }

        // Invoke calls the public Reposition by name after 0.1 seconds, so renaming that method
        // would silently skip the layout step.
        base.Invoke("Reposition", 0.1f);

    }

    void SendGetRewardRequest()
    {
        string activityTypeIndex = string.Empty;
        if (activityType == ActivityType.Current)
        {
            activityTypeIndex = "0";
        }
        else
        {
            activityTypeIndex = "1";
        }

        string rewardIndex = string.Empty;
        // The claim button is disabled while no tier is selected, so the empty rewardIndex is only
        // a fallback value.
        if (CurrentCZSLEachLevel != null)
        {
            rewardIndex = CurrentCZSLEachLevel.CZSLRewardInfo.type;
        }


        string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?" + "m=guide" + "&a=setAccSmall" + "&par[]=" + activityTypeIndex + "&par[]=" + rewardIndex + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
        // The description "getLibao" must match the check in Event_NetMessage for the reply to be
        // handled.
        PVZ_netNode_ctrl netNode = PVZ_networkManager.createNetNode(this, "getLibao", -1, url);
        PVZ_networkManager.setFullScreentLoading(false);
        PVZ_networkManager.CleanNetNodeList();
        PVZ_networkManager.addNetNodeToList(netNode);
        PVZ_networkManager.beginNetNodeList();

        pvz_monobase.print(HideCookie(url));
    }

    public void Reposition()
    {
        ContentRoot.Reposition();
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
                NGUI_manager.openWindow("PVZ_window_pay", null);
                break;
            default:
                // Any other button name, such as a tier tab, refreshes the claim button from the
                // tier that is now selected.
                SetGetRewardButtonState();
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


        if (netNode.description == "getLibao" && (netNode.GetFather() == this))
        {
            pvz_monobase.print(netNode.netNode.text);
            ActivityRewardInfo rewardInfo = PVZ_jsonManager.MapToActivityRewardInfo(netNode.netNode.text);
            PVZ_ActivityIntegrate.ShowRewardWindow(rewardInfo);

            // Rather than updating can flags locally, the window refetches the view on screen, and
            // that redraws every tier.
            if (activityType == ActivityType.Current)
            {
                SendGetCurrentActivityRequest();
            }
            else
            {
                SendGetLastActivityRequest();
            }

            game_manager.gameManager.UpdateActivityState(null);
        }

    }

    /// <summary>
    /// The claim button is enabled only when a tier row is selected and its can is "1"; otherwise
    /// the collider is disabled and the grey sprite shown.
    /// </summary>
    public void SetGetRewardButtonState()
    {
        if (CurrentCZSLEachLevel == null)
        {
            getReward.GetComponent<BoxCollider>().enabled = false;
            getReward.GetComponentInChildren<UISprite>().spriteName = "botton1g";
        }
        else
        {
            if(CurrentCZSLEachLevel.CZSLRewardInfo.can == "1")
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

    void ChooseCanGet()
    {
        // Selects the top row first as a fallback. It then walks reward_info from the end, which
        // is display order, and selects the first row whose can is "1". With 3 tiers where only
        // reward_info[0] is "1", i runs 3, 2, 1 while index reaches 2, and the row named for 2 is
        // chosen.
        LevelTabSystem.SetCurrentTabWithName("0000");
        int index = 0;
        for (int i = CZSL.reward_info.Count; i > 0; i--)
        {
            if (CZSL.reward_info[i - 1].can == "1")
            {
                string tabName = PVZ_Tools.SetNumName(index);
                LevelTabSystem.SetCurrentTabWithName(tabName);
                break;
            }
            index++;
        }
        SetGetRewardButtonState();
    }


    public override void SendGetCurrentActivityRequest()
    {
        string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?" + "m=guide" + "&a=getCurAccSmall" + "&par[]=" + "0" + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
        PVZ_netNode_ctrl netNode = PVZ_networkManager.createNetNode(this, "GetActivityData", -1, url);
        PVZ_networkManager.setFullScreentLoading(false);
        PVZ_networkManager.CleanNetNodeList();
        PVZ_networkManager.addNetNodeToList(netNode);
        PVZ_networkManager.beginNetNodeList();

        pvz_monobase.print(HideCookie(url));
    }

    public override void SendGetLastActivityRequest()
    {
        string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?" + "m=guide" + "&a=getCurAccSmall" + "&par[]=" + "1" + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
        PVZ_netNode_ctrl netNode = PVZ_networkManager.createNetNode(this, "GetActivityData", -1, url);
        PVZ_networkManager.setFullScreentLoading(false);
        PVZ_networkManager.CleanNetNodeList();
        PVZ_networkManager.addNetNodeToList(netNode);
        PVZ_networkManager.beginNetNodeList();

        pvz_monobase.print(HideCookie(url));
    }

    public override void ShowCurrentActivityUI(WWW netNode)
    {
        CZSL = PVZ_jsonManager.MapToActivityCZSLClass(netNode.text);


        activityTimeStateManager.InitUI(CZSL.start, CZSL.end, CZSL.status);
        Des.text = PVZ_XML_manager.getLanguageByName("@ActivityCZSL02");
        // Only the current view updates the Last tab's state; the last view instead shows close in
        // its description.
        CheckIsHasOld();
        InitEachLevel();

        ChooseCanGet();

    }

    public override void ShowLastActivityUI(WWW netNode)
    {
        CZSL = PVZ_jsonManager.MapToActivityCZSLClass(netNode.text);
        activityTimeStateManager.InitUI(CZSL.start, CZSL.end, CZSL.status);
        Des.text = PVZ_XML_manager.getLanguageByName("@ActivityGeneral03", CZSL.close);
        InitEachLevel();
        ChooseCanGet();
    }

    public override void CheckIsHasOld()
    {
        // Same rule as the other window: only "true" or "false" in any case changes the Last tab,
        // and a null has_old throws.
        string hasOld = CZSL.has_old.ToLower();

        if (hasOld == "true")
        {
            ActivityTypeTabSystem.EnableTabWithName("ButtonLast");
        }
        else if (hasOld == "false")
        {
            ActivityTypeTabSystem.DisableTabWithName("ButtonLast");
        }
    }
}

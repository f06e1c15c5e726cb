/*
 * Builds the dungeon-selection screen with four entry buttons: activity, stone, world and story.
 * SetDungeonChooseUI takes the server's status texts and sends each button through SetActiveState,
 * which sets its state, labels, background texture and layout. A button click queues one network
 * request. Event_NetMessage then sends each reply, by node ID and description, to a handler. Each
 * handler either refreshes a button's state or opens the matching dungeon window and hides this
 * one, the main window and the player title. Button state stored on each ButtonDungeonsItem is
 * what later clicks check.
 */
using System;

using MessageObj;
using pvz_net_message;

using UnityEngine;

using LitJson;

public class WindowDungeonsChoose : NGUI_windowBase
{
    /// <summary>
    /// The numbers match the integer that SetDungeonChooseUI reads from the activity text and casts
    /// straight to this enum, so "2" becomes ActiveStarting.
    /// </summary>
    public enum ActiveState
    {
        ActiveEnd = 1,
        ActiveStarting = 2,
        ActiveNotBegin = 3
    }
    private enum ActiveType
    {
        JuQing = 1,
        ShiJie = 2,
        HuoDong = 3,
        BaoShi = 4
    }

    /// <summary>
    /// SetActiveState compares its argument with these fields by reference to choose a layout.
    /// HuoDong and Stone get their own branches, and any other button gets the generic one.
    /// </summary>
    public ButtonDungeonsItem Stone;
    public ButtonDungeonsItem HuoDong;
    public ButtonDungeonsItem World;
    public ButtonDungeonsItem JuQing;

    /// <summary>
    /// This is the gate passed to PVZ_window_dungeons.doData when the world map reply (ID 524)
    /// arrives. InitUI sets it to "1" during begin.
    /// </summary>
    private string firstWorldDungeonGate;

    protected override void begin()
    {
        base.begin();

        InitUI();
    }

    private void InitUI()
    {
        firstWorldDungeonGate = "1";
    }

    /// <summary>
    /// Clears the shared node list so only this request is queued, then builds the query from the
    /// module and action names. The request's name also becomes the node description used for
    /// routing the reply.
    /// </summary>
    private void RequestActiveInitState(string partName, string requestStateName, int id, string par, bool isFullScreen)
    {
        string parString = string.Empty;
        if (!string.IsNullOrEmpty(par))
            parString = "&par[]=" + par;

        PVZ_networkManager.CleanNetNodeList();
        // Example: partName "active", requestStateName "getCopy" and a null par give
        // "...?m=active&a=getCopy&pvz_ios_cookie=..." with no par[] part. A par of "7" would add
        // "&par[]=7" before the cookie.
        string localPath = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=" + partName + "&a=" + requestStateName + parString + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
        PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, requestStateName, id, localPath));
        PVZ_networkManager.setFullScreentLoading(false);
        PVZ_networkManager.beginNetNodeList();
    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);

        // Stone and activity clicks do anything only while their button is ActiveStarting. Below
        // grade 20 they show a level-requirement banner and send no request. A grade-19 player
        // gets the banner, and a grade-20 player sends the request.
        if (gameObjName == "ButtonStone")
        {
            if (Stone.ActiveState == ActiveState.ActiveStarting)
            {
                if (game_manager.Player.grade >= 20)
                {
                    StoneDungeonsManager.SendStoneDungeonsRequest(this);
                }
                else
                {
                    game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@StoneDungeonLevelRequire"));
                }
            }
        }
        if (gameObjName == "ButtonHuoDong")
        {
            if (HuoDong.ActiveState == ActiveState.ActiveStarting)
            {
                if (game_manager.Player.grade >= 20)
                {
                    // The reply returns with ID 501 and description "getCopy", and
                    // Event_NetMessage passes it to OpenActiveFuBenDungeonsWindow.
                    RequestActiveInitState("active", "getCopy", 501, null, false);
                }
                else
                {
                    game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@ActivityDungeonLevelRequire"));
                }
            }
        }
        // The world button checks neither state nor grade. It always asks for the fuben display
        // with par 1 under ID 524, and the 524 handler does not look at the description "1".
        if (gameObjName == "ButtonWorld")
        {
            PVZ_networkManager.CleanNetNodeList();
            string localPath = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=fuben&a=display&par[]=1&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
            PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, "1", 524, localPath));
            PVZ_networkManager.setFullScreentLoading(false);
            PVZ_networkManager.beginNetNodeList();

        }
        if (gameObjName == "ButtonJuQing")
        {
            if (JuQing.ActiveState == ActiveState.ActiveStarting)
            {
            }
        }
    }

    /// <summary>
    /// Sets the button's stored state, which buttonEventBase later checks, then arranges its labels
    /// and background for that state. A null button is ignored.
    /// </summary>
    private void SetActiveState(ButtonDungeonsItem activityButton, ActiveState state, int challengeTime)
    {
        if (activityButton == null)
        {
            return;
        }

        activityButton.ActiveState = state;
        switch (state)
        {
            // For HuoDong at grade 20 or above, the description sprite shows and the level hint
            // hides. Below grade 20 the level hint shows instead. No challenge count is written in
            // either case.
            case ActiveState.ActiveStarting:
                //处理等级限制中描述的显示以及挑战次数
                if (activityButton == HuoDong)
                {
                    if (game_manager.Player.grade >= 20)
                    {
                        activityButton.Des.enabled = true;
                        activityButton.Des.spriteName = "12";

                        activityButton.ChallengeLevel.enabled = false;
                    }
                    else
                    {
                        if (activityButton.ChallengeLevel != null)
                            activityButton.ChallengeLevel.enabled = true;
                        activityButton.Des.enabled = false;
                    }
                }
                else
                    if (activityButton == Stone)
                    {
                        // Stone at grade 20 or above shows the challenge count passed in. Below
                        // grade 20 it shows only the level hint and hides both the description and
                        // the count.
                        if (game_manager.Player.grade >= 20 )
                        {
                            activityButton.ChallengeLevel.enabled = false;
                            activityButton.Des.spriteName = "10";

                            activityButton.ChallengeTime.enabled = true;
                            activityButton.ChallengeTime.text= challengeTime.ToString();
                        }
                        else
                        {
                            if (activityButton.ChallengeLevel != null)
                                activityButton.ChallengeLevel.enabled = true;
                            activityButton.Des.enabled = false;
                            activityButton.ChallengeTime.enabled = false;
                        }
                    }
                    else
                    {
                        // World and story buttons have no grade rule and always show the count.
                        // For example, SetActiveState(World, ActiveStarting, 3) puts "3" in
                        // ChallengeTime.
                        activityButton.Des.spriteName = "10";
                        activityButton.ChallengeTime.enabled = true;
                        activityButton.ChallengeTime.text = challengeTime.ToString();
                    }
                Texture background = null;
                //加载背景图
                try
                {
                    // The open background is looked up by the button's FuBenName. A failed load or
                    // a non-texture result leaves background null, and then the texture and the
                    // position changes below are skipped.
                    background = Resources.Load("PVZ/texture/DungeonsChoose/" + activityButton.FuBenName) as Texture;
                }
                catch (Exception ex)
                {
                    print(ex.Message);

                }


                if (background != null)
                {
                    if (activityButton.BackGround1 != null)
                        activityButton.BackGround1.mainTexture = background;

                    if (activityButton.Des != null)
                    {
                        if (activityButton == HuoDong)
                        {
                            // HuoDong gets a larger description scale and a different x offset
                            // from the other buttons. The ChallengeTime label always moves to the
                            // same spot.
                            activityButton.Des.transform.localScale = new Vector3(112, 30, 0);
                            activityButton.Des.transform.localPosition = new Vector3(-4, -119, activityButton.Des.transform.localPosition.z);
                        }
                        else
                        {
                            activityButton.Des.transform.localScale = new Vector3(100, 28, 0);
                            activityButton.Des.transform.localPosition = new Vector3(-15, -119, activityButton.Des.transform.localPosition.z);
                        }
                    }

                    if (activityButton.ChallengeTime != null)
                    {
                        activityButton.ChallengeTime.transform.localScale = new Vector3(28, 28, 0);
                        activityButton.ChallengeTime.transform.localPosition = new Vector3(52, -120, activityButton.ChallengeTime.transform.localPosition.z);
                    }
                }

                break;

            // Ended and not-yet-started buttons share this branch. The button's collider is turned
            // off, the count is hidden and the closed texture is used.
            case ActiveState.ActiveEnd:
            case ActiveState.ActiveNotBegin:
                if (activityButton == null)
                {
                    return;
                }

                if (activityButton.collider != null)
                    activityButton.collider.enabled = false;

                if (activityButton.ChallengeTime != null)
                    activityButton.ChallengeTime.enabled = false;

                //加载背景图
                Texture closedBackground = null;
                try
                {
                    // The closed texture uses the same name with "Back" added, so a FuBenName of
                    // "X" loads ".../DungeonsChoose/XBack".
                    closedBackground = Resources.Load("PVZ/texture/DungeonsChoose/" + activityButton.FuBenName + "Back") as Texture;
                }
                catch (Exception ex)
                {
                    print(ex.Message);

                }

                if (closedBackground != null)
                {
                    activityButton.BackGround1.mainTexture = closedBackground;
                    activityButton.Des.transform.localScale = new Vector3(112, 30, 0);
                    activityButton.Des.transform.localPosition = new Vector3(-4, -119, activityButton.Des.transform.localPosition.z);
                }
                if (activityButton.ChallengeLevel != null)
                    activityButton.ChallengeLevel.enabled = false;
                // Whether or not the closed texture loads, the description always switches to
                // sprite "11" here.
                activityButton.Des.spriteName = "11";
                break;
        }
    }

    /// <summary>
    /// Turns the getCopy reply into activity dungeon data. An empty string does nothing, and a
    /// parse or window error is printed and not raised.
    /// </summary>
    private void OpenActiveFuBenDungeonsWindow(string fubenStr)
    {
        if (!string.IsNullOrEmpty(fubenStr))
        {
            try
            {
                ActiveFuBenInfoJsonDatas activeFuBenInfo = JsonMapper.ToObject<ActiveFuBenInfoJsonDatas>(fubenStr);
                // A null or empty datas list shows the activity-ended banner and opens no window.
                if (activeFuBenInfo.datas == null || activeFuBenInfo.datas.Count == 0)
                {
                    game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@ActivityDugeonEnd"));
                    return;
                }

                GameObject windowObject = NGUI_manager.openWindow("ActivityFubenDungeonsChoose");
                if (windowObject != null)
                {
                    ActivityDungeonsChooseWindow window = windowObject.GetComponent<ActivityDungeonsChooseWindow>();
                    if (window != null)
                    {
                        // The child window gets this window as its father before it gets its data.
                        window.SetFatherWindow(this);
                        window.SetActivityDungeonsWindow(activeFuBenInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                print(ex.Message);
            }
        }
    }

    /// <summary>
    /// Applies the status texts for the activity, stone and world dungeons. Each is handled on its
    /// own, so a bad world JSON still lets the stone part run.
    /// </summary>
    public void SetDungeonChooseUI(string ActivityDungeonText, string BaoShiDungeonText, string WorldDungeonText)
    {

        int state = 0;
        // The story button is set to NotBegin only when the activity text parses. A text like
        // "abc" changes neither button. A number outside 1 to 3 is stored as the state, but no
        // layout case in SetActiveState runs.
        if (int.TryParse(ActivityDungeonText, out state))
        {
            SetActiveState(JuQing, ActiveState.ActiveNotBegin, 0);
            SetActiveState(HuoDong, (ActiveState)state, 0);
        }

        try
        {
            // The world button is NotBegin when fuben_state.is_open is "0". Any other value starts
            // it, with the challenge count taken from _lcc.
            FubenChoose_Info data = JsonMapper.ToObject<FubenChoose_Info>(WorldDungeonText);

            if (data != null)
            {
                //非世界副本阶段
                if (data.fuben_state.is_open == "0")
                {
                    SetActiveState(World, ActiveState.ActiveNotBegin, 0);
                }
                else
                {
                    // PVZ_XML_manager.GetValue turns _lcc into a number, and the cast cuts off any
                    // fraction before it is shown as the challenge count.
                    int time = (int)PVZ_XML_manager.GetValue(data.fuben_state._lcc);
                    //世界副本阶段
                    SetActiveState(World, ActiveState.ActiveStarting, time);
                }
            }
        }
        catch (Exception ex)
        {
            print(ex.Message);

        }

        try
        {
            // Stone status uses the same rule as the world one: is_open "0" closes it, and
            // otherwise _lcc gives the count.
            FubenChoose_Info data = JsonMapper.ToObject<FubenChoose_Info>(BaoShiDungeonText);

            if (data != null)
            {
                //非宝石副本阶段
                if (data.fuben_state.is_open == "0")
                {
                    SetActiveState(Stone, ActiveState.ActiveNotBegin, 0);
                }
                else
                {
                    int time = (int)PVZ_XML_manager.GetValue(data.fuben_state._lcc);
                    //宝石副本阶段
                    SetActiveState(Stone, ActiveState.ActiveStarting, time);
                }
            }
        }
        catch (Exception ex)
        {
            print(ex.Message);

        }
    }

    /// <summary>
    /// Routes network replies. A reply that fails checkReturnData is dropped before any ID is
    /// checked.
    /// </summary>
    public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
    {
        base.Event_NetMessage(netNode, state);

        //返回结果不符合规定
        if (!checkReturnData(netNode))
        {
            return;
        }
        // The activity reply must match both ID 501 and the "getCopy" description.
        if (netNode.ID == 501 && netNode.description == "getCopy")
        {
            OpenActiveFuBenDungeonsWindow(netNode.netNode.text);
        }
        else
            if (netNode.ID == 524)
            {
                if (!checkReturnData(netNode))
                {
                    return;
                }

                //进入世界副本
                try
                {
                    PVZ_DungeonMapMSG msg = PVZ_jsonManager.GetDungeonMapMSG(netNode.netNode.text);

                    if (msg != null)
                    {
                        // The player title is deactivated, the world dungeon window is opened, and
                        // it gets firstDo and then doData with the gate. Only after that are this
                        // window, the main window and the title hidden. If GetDungeonMapMSG
                        // returns null, nothing changes.
                        NGUI_manager.playerTitle.gameObject.SetActive(false);
                        PVZ_window_dungeons dungeonsWindow = NGUI_manager.openWindow("PVZ_window_dungeons").GetComponent<PVZ_window_dungeons>();
                        dungeonsWindow.firstDo();
                        dungeonsWindow.doData(firstWorldDungeonGate, msg);

                        hideWindow();
                        NGUI_manager.mainWindow.hideWindow();
                        NGUI_manager.playerTitle.hideWindow();
                    }
                }
                catch (Exception ex)
                {
                    print(ex.Message);

                }
            }
            else
                if (netNode.ID == (int)json_id.ID_525_message)
                {
                    if (netNode.description == "getChapInfo")
                    {
                        // Handles the stone chapter reply: windowAnim is cleared, then this
                        // window, the main window and the title are hidden before
                        // WindowStoneDungeons opens and its InitUI gets the parsed chapter info.
                        this.windowAnim = GUI_anim_class.None;
                        hideWindow();
                        NGUI_manager.mainWindow.hideWindow();
                        NGUI_manager.playerTitle.hideWindow();

                        WindowStoneDungeons stoneDungeons = NGUI_manager.openWindow("WindowStoneDungeons").GetComponent<WindowStoneDungeons>();

                        StoneDungeonChapInfoClass info = PVZ_jsonManager.MapToStoneDungeonsChapInfo(netNode.netNode.text);
                        stoneDungeons.InitUI(info);

                    }
                }
                else
                    if (netNode.ID == 527)
                    {
                        // The stone status reply (ID 527) is used only when this window created
                        // the node, and it updates the Stone button just as SetDungeonChooseUI
                        // does.
                        if (netNode.GetFather() == this)
                        {

                            if (!checkReturnData(netNode))
                            {
                                return;
                            }

                            try
                            {
                                FubenChoose_Info data = JsonMapper.ToObject<FubenChoose_Info>(netNode.netNode.text);

                                if (data != null)
                                {
                                    //非宝石副本阶段
                                    if (data.fuben_state.is_open == "0")
                                    {
                                        SetActiveState(Stone, ActiveState.ActiveNotBegin, 0);
                                    }
                                    else
                                    {
                                        int time = (int)PVZ_XML_manager.GetValue(data.fuben_state._lcc);

                                        //宝石副本阶段
                                        SetActiveState(Stone, ActiveState.ActiveStarting, time);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                print(ex.Message);

                            }
                        }
                    }
                    else
                        if (netNode.ID == 526)
                        {

                            // The world status reply (ID 526) with description "showFubenInfo"
                            // refreshes the World button by the same is_open and _lcc rule.
                            if (netNode.description == "showFubenInfo")
                            {
                                if (!checkReturnData(netNode))
                                {
                                    return;
                                }

                                try
                                {
                                    FubenChoose_Info data = JsonMapper.ToObject<FubenChoose_Info>(netNode.netNode.text);

                                    if (data != null)
                                    {
                                        //非世界副本阶段
                                        if (data.fuben_state.is_open == "0")
                                        {
                                            SetActiveState(World, ActiveState.ActiveNotBegin, 0);
                                        }
                                        else
                                        {
                                            int time = (int)PVZ_XML_manager.GetValue(data.fuben_state._lcc);
                                            //世界副本阶段
                                            SetActiveState(World, ActiveState.ActiveStarting, time);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    print(ex.Message);

                                }
                            }
                        }
                        else
                            if (netNode.ID == 1500)
                            {
                            }
    }
}

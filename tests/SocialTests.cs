// social: friends, invites, player info, the name screen, the settings and the debug server
// chooser; through the player with the server stand-in's reply files.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test loads player data or opens windows through Run commands. It then checks the requests
/// the game made against ServerLog and the drawn windows against Run's "show" output.
/// </summary>
public class SocialTests : GameTest
{
    /// <summary>
    /// Face images point at the test server's /face/ path, so each download appears in ServerLog as
    /// "GET /face/n.jpg".
    /// </summary>
    private string Face(int n)
    {
        return "http://127.0.0.1:" + Server.Port + "/face/" + n + ".jpg";
    }

    // The player's data with one friend (VIP 3), loaded again from the server.
    private void LoadPlayer(string more)
    {
        // The text in `more` is spliced in just before "friends", so it must be empty or end with
        // a comma to keep the JSON valid.
        Reply("pvz/index.php/default/user", "{\"Id\":7,\"NickName\":\"Ann\",\"grade\":12,\"inviteCode\":\"\"," + more +
            "\"friends\":[{\"id\":21,\"nickname\":\"Bob\",\"face\":\"" + Face(5) + "\",\"grade\":9,\"vip_grade\":3}]}");
        // The player is created again, which requests default/user with this reply. The 0.3-second
        // wait lets that reply arrive.
        PVZ_playerProfile_ctrl.CreatePlayer(null);
        Run("wait 0.3");
    }

    private string OpenFriends(int requests)
    {
        LoadPlayer("");
        // The recommended list holds Cid and the requests list holds Dee. Their numbers are sent
        // as strings, unlike the player's own friend list.
        Reply("pvz/index.php/friend/getrec", "[{\"id\":\"31\",\"nickname\":\"Cid\",\"face\":\"" + Face(2) + "\",\"grade\":\"14\",\"stat\":0}]");
        Reply("pvz/index.php/friend/getreq", "[{\"id\":\"41\",\"nickname\":\"Dee\",\"face\":\"" + Face(4) + "\",\"grade\":\"8\"}]");
        Run("open PVZ_windowMain", "wait 0.2");
        // The request count is set after the main window opens and before the friends window
        // opens.
        PVZ_windowFriends.SetRequestCount(requests);
        return Run("click PVZ_windowMain/FriendTrans", "wait 1", "show PVZ_windowFriends");
    }

    [Fact]
    public void FriendsTabsListAddAcceptAndDelete()
    {
        // The window opens on the recommended tab, which was requested with the login cookie as
        // its query.
        string rec = OpenFriends(0);
        Assert.Contains("GET /pvz/index.php/friend/getrec?pvz_ios_cookie=", ServerLog.ToString());
        Assert.Contains("nickName label=\"Name:Cid\"", rec);
        Assert.Contains("grade label=\"Level:14\"", rec);
        Reply("pvz/index.php/friend/add", "true");
        Run("click PVZ_windowFriends/contentBase/0PVZ_buttonToolFriends/buttonAdd", "wait 0.5");
        Assert.Contains("GET /pvz/index.php/friend/add?id=31&", ServerLog.ToString());
        // A successful add sets the static friendAdded.
        Assert.True(PVZ_windowFriends.friendAdded);

        PVZ_windowFriends.SetRequestCount(2);
        string req = Run("click PVZ_windowFriends/Button_AddFriends", "wait 0.5", "show PVZ_windowFriends/content");
        Assert.Contains("nickName label=\"Name:Dee\"", req);
        Reply("pvz/index.php/friend/accept", "true");
        // The log is cleared so the following checks see only the requests caused by the accept
        // click.
        ServerLog.GetStringBuilder().Clear();
        Run("click PVZ_windowFriends/content/0PVZ_buttonToolRequestFriends/buttonAccept", "wait 0.5");
        Assert.Contains("GET /pvz/index.php/friend/accept?id=41&", ServerLog.ToString());
        Assert.Contains("GET /pvz/index.php/default/user?pvz_ios_cookie=", ServerLog.ToString());
        // Accepting one of two requests drops the main window's badge from 2 to 1 and reloads the
        // player.
        Assert.Equal("1", NGUI_manager.mainWindow.FriendTrans.GetComponent<PVZ_buttonFriend>().requestCountLabel.text);

        string mine = Run("click PVZ_windowFriends/Button_MyFriends", "wait 0.8", "show PVZ_windowFriends/tableFriends");
        Assert.Contains("0PVZ_buttonToolMyFriends1", mine);
        Assert.Contains("nickName label=\"Name:Bob\"", mine);
        // Bob's VIP grade 3 gives sprite v3-1, and face 5 gives the ico sprite 5.
        Assert.Contains("vip_level sprite=v3-1", mine);
        Assert.Contains("ico sprite=5", mine);
        Reply("pvz/index.php/friend/delete", "true");
        ServerLog.GetStringBuilder().Clear();
        // Deleting sends Bob's id 21, shows the banner and reloads the user.
        Run("click PVZ_windowFriends/tableFriends/0PVZ_buttonToolMyFriends1/buttonDeleteFriend", "wait 0.5");
        Assert.Contains("GET /pvz/index.php/friend/delete?id=21&", ServerLog.ToString());
        Assert.Contains("YellowBanner label=\"Friend deleted.\"", Run("show"));
        Assert.Contains("GET /pvz/index.php/default/user?", ServerLog.ToString());

        Run("click PVZ_windowFriends/Button_Close", "wait 0.5");
        // Closing only deactivates the window, so the same object is still found and is inactive.
        Assert.False(Window<PVZ_windowFriends>("PVZ_windowFriends").gameObject.activeSelf);
    }

    [Fact]
    public void RefusedAddOrAcceptShowsTheBannerAndKeepsTheCount()
    {
        string req = OpenFriends(2);
        Assert.Contains("GET /pvz/index.php/friend/getreq?", ServerLog.ToString());
        // Both accept and delete now return "false".
        Reply("pvz/index.php/friend/accept", "false");
        Reply("pvz/index.php/friend/delete", "false");
        Run("click PVZ_windowFriends/content/0PVZ_buttonToolRequestFriends/buttonAccept", "wait 0.5");
        Assert.Contains("YellowBanner label=\"The request failed.\"", Run("show"));
        // A refused accept shows the banner and leaves both the static count and the badge at 2.
        Assert.Equal(2, PVZ_windowFriends.RequestCount);
        Assert.Equal("2", NGUI_manager.mainWindow.FriendTrans.GetComponent<PVZ_buttonFriend>().requestCountLabel.text);

        // friendAdded is set to true first, so the refused add can be seen clearing it.
        PVZ_windowFriends.friendAdded = true;
        Reply("pvz/index.php/friend/add", "false");
        Run("click PVZ_windowFriends/Button_Recommend", "wait 0.5", "click PVZ_windowFriends/contentBase/0PVZ_buttonToolFriends/buttonAdd", "wait 0.5");
        Assert.False(PVZ_windowFriends.friendAdded);

        Run("click PVZ_windowFriends/Button_MyFriends", "wait 0.8", "click PVZ_windowFriends/tableFriends/0PVZ_buttonToolMyFriends1/buttonDeleteFriend", "wait 0.5");
        Assert.Contains("YellowBanner label=\"The friend could not be deleted.\"", Run("show"));
    }

    /// <summary>
    /// The player has made 4 invites. The tiers are 1 (IsReceiveReward 2, already claimed), 3 (1,
    /// ready to claim) and 10 (0, not yet reached).
    /// </summary>
    private const string Invites = "<root><invite code=\"\" num=\"4\">" +
        "<item num=\"1\" IsReceiveReward=\"2\"><tool id=\"7001\" amount=\"1\"/></item>" +
        "<item num=\"3\" IsReceiveReward=\"1\"><tool id=\"7002\" amount=\"5\"/></item>" +
        "<item num=\"10\" IsReceiveReward=\"0\"><tool id=\"7001\" amount=\"3\"/></item></invite></root>";

    /// <summary>
    /// Rows count from 0, so rewardObj1 is the tier of 3 invites. Claiming it sends invite_num=3.
    /// </summary>
    private const string Row1 = "PVZ_inviteWindow/InviteRewardRoot/rewardObj1";

    [Fact]
    public void InviteShowsCodeTiersTipsAndClaimsAReward()
    {
        LoadPlayer("");
        Reply("pvz/index.php/invite/index", Invites);
        Reply("pvz/index.php/invite/code", "<root><invite code=\"ANN777\"/></root>");
        Reply("pvz/index.php/invite/award", "<root><invite status=\"1\"/></root>");
        string win = Run("open PVZ_inviteWindow", "wait 0.5", "show PVZ_inviteWindow");
        Assert.Contains("InviteCountRoot label=\"4\"", win);
        // The tier of 1 is already claimed, so its button shows hasGet and cannot be pressed.
        Assert.Contains("GetReward sprite=hasGet [button off]", win);
        Assert.Contains("rewardCount label=\"x5\"", win);
        // The unreached tier of 10 has no claim button. Its two-digit number is drawn with the
        // NumberTwo sprites.
        Assert.False(Window<Transform>(Row1.Replace("Obj1", "Obj2") + "/GetReward").gameObject.activeSelf);
        Assert.Equal("y0", Window<Transform>(Row1.Replace("Obj1", "Obj2") + "/InviteFriendNumber/NumberTwo/Number1").GetComponent<UISprite>().spriteName);
        Assert.Equal("y1", Window<Transform>(Row1.Replace("Obj1", "Obj2") + "/InviteFriendNumber/NumberTwo/Number2").GetComponent<UISprite>().spriteName);

        Run("click PVZ_inviteWindow/GetInviteCodeButton", "wait 0.5");
        Assert.Contains("InviteCodeLabel label=\"ANN777\"", Run("show PVZ_inviteWindow/MyInviteCode"));

        // Pressing the reward image opens a tips window inside the row. Pressing again after a
        // release shows the same tip.
        string tip = Run("press " + Row1 + "/RewardImg", "wait 0.2", "show " + Row1 + "/PVZ_InviteTipsWindow");
        Assert.Contains("NameLabel label=\"Friend Seed\"", tip);
        Assert.Contains("CountLabel label=\"x1\"", tip);
        Assert.Contains("NameLabel label=\"Friend Seed\"", Run("release " + Row1 + "/RewardImg", "wait 0.2", "press " + Row1 + "/RewardImg", "wait 0.2", "show " + Row1 + "/PVZ_InviteTipsWindow"));

        Run("click " + Row1 + "/GetReward", "wait 0.5");
        Assert.Contains("GET /pvz/index.php/invite/award?invite_num=3&", ServerLog.ToString());
        // After a successful claim the button changes to hasGet and turns off. The award window
        // lists the tool, and the warehouse gains 5 of tool 7002.
        Assert.Contains("GetReward sprite=hasGet [button off]", Run("show " + Row1 + "/GetReward"));
        Assert.Contains("label=\"Friend Seed x5\"", Run("show PVZ_windowbattleAward"));
        Assert.Equal(5, pvz_wareHouseManager.getToolByIDfromToolWareHouseList(7002).Get_amount());

        // The new index has only two claimed tiers, the second with two tools. The window is
        // hidden so that reopening it reads this reply.
        Reply("pvz/index.php/invite/index", "<root><invite code=\"\" num=\"4\"><item num=\"1\" IsReceiveReward=\"2\"><tool id=\"7002\" amount=\"1\"/></item>" +
            "<item num=\"3\" IsReceiveReward=\"2\"><tool id=\"7001\" amount=\"5\"/><tool id=\"7002\" amount=\"1\"/></item></invite></root>");
        Window<PVZ_inviteWindow>("PVZ_inviteWindow").hideWindow();
        string again = Run("wait 0.5", "open PVZ_inviteWindow", "wait 0.5", "press " + Row1 + "/RewardImg", "wait 0.2", "show PVZ_inviteWindow/InviteRewardRoot");
        // With two tiers only two rows are drawn, and the second row's tip lists the tools of the
        // new reply.
        Assert.DoesNotContain("rewardObj2", again);
        Assert.Contains("NameLabel label=\"Invite Chest\"\n      DescribeLabel label=\"A chest for inviting friends.\"\n      CountLabel label=\"x2\"", again);
        Assert.DoesNotContain("Friend Seed", again);

        // The log length is recorded so the test can show that opening the invitation window and
        // pressing sure and cancel send nothing and print nothing.
        int asked = ServerLog.ToString().Length;
        Assert.Equal("", Run("open PVZ_Window_Invitation", "wait 0.2", "click PVZ_Window_Invitation/sure", "click PVZ_Window_Invitation/cancel", "wait 0.2"));
        Assert.Equal(asked, ServerLog.ToString().Length);
    }

    [Fact]
    public void InviteTierWithNoToolsKeepsItsRowTheRowsAfterItAndItsClaim()
    {
        LoadPlayer("");
        // The tier of 3 loses its only tool. The test expects its row, the tier-10 row after it
        // and its claim all to remain.
        Reply("pvz/index.php/invite/index", Invites.Replace("<tool id=\"7002\" amount=\"5\"/>", ""));
        Reply("pvz/index.php/invite/award", "<root><invite status=\"1\"/></root>");
        Run("open PVZ_inviteWindow", "wait 0.5", "click " + Row1 + "/GetReward", "wait 0.5");
        Assert.Equal("y1", Window<Transform>(Row1.Replace("Obj1", "Obj2") + "/InviteFriendNumber/NumberTwo/Number2").GetComponent<UISprite>().spriteName);
        Assert.Contains("GET /pvz/index.php/invite/award?invite_num=3&", ServerLog.ToString());
        Assert.Contains("GetReward sprite=hasGet [button off]", Run("show " + Row1 + "/GetReward"));
    }

    [Fact]
    public void RefusedClaimShowsTheErrorAndKeepsTheButton()
    {
        LoadPlayer("");
        Reply("pvz/index.php/invite/index", Invites);
        // A response of 0 is a refusal. Its data text becomes the line error, the claim button
        // stays active and no award window opens.
        Reply("pvz/index.php/invite/award", "<root><response>0</response><data>Already claimed</data></root>");
        Run("open PVZ_inviteWindow", "wait 0.5", "click " + Row1 + "/GetReward", "wait 0.5");
        Assert.Contains("errorLabel label=\"Already claimed\"", Run("show PVZ_messagebox_lineError"));
        Assert.Contains("GetReward sprite=GetReward [button]", Run("show " + Row1 + "/GetReward"));
        Assert.Null(Window<Transform>("PVZ_windowbattleAward"));
    }

    [Fact]
    public void PlayerInfoShowsThePlayersDataAndTheShortInfoItsFace()
    {
        // Experience 150 within the range 100 to 300 gives (150 − 100) / (300 − 100) = 0.25 on the
        // slider and "50/200" as the label. The challenges used are 5 − 2 = 3.
        LoadPlayer("\"RMB\":300,\"VIP_grade\":2,\"_VipTime\":1,\"Honour\":40,\"charm\":9,\"exp\":150,\"exp_min\":100,\"exp_max\":300," +
            "\"today_exp\":20,\"today_exp_max\":100,\"hunts\":5,\"nowHunts\":3,\"challengeMaxCount\":5,\"challengeRemainCount\":2," +
            "\"flowerpotNum\":6,\"nowFlowerpotNum\":4,\"faceUrl1\":\"" + Face(3) + "\",");
        string info = Run("open PVZ_windowPlayerInfo", "wait 0.5", "show PVZ_windowPlayerInfo");
        Assert.Contains("level label=\"Lv.12\"", info);
        Assert.Contains("RMB label=\"Gems: 300\"", info);
        Assert.Contains("garden label=\"Flowerpots: 4/6\"", info);
        Assert.Contains("terr_num label=\"Challenges used: 3\"", info);
        Assert.Contains("exp slider=0.25", info);
        Assert.Contains("nowExp label=\"50/200\"", info);
        Assert.Contains("vip_grade sprite=v2-1", info);
        // VIP grade 2 selects sprite v2-1, yet the mark is expected at zero scale.
        Assert.Equal(Vector3.zero, Window<PVZ_windowPlayerInfo>("PVZ_windowPlayerInfo").vip_grade.transform.localScale);
        Assert.Contains("GET /face/3.jpg", ServerLog.ToString());

        Run("open PVZ_WindowSamplePlayerInfo", "wait 0.2");
        // The face is written with JSON-escaped slashes ("\/"). The test expects it to be
        // downloaded from /face/6.jpg.
        samplePlayerInfo sample = new samplePlayerInfo { nickname = "Eve", grade = "33", rank = "5", face = Face(6).Replace("/", "\\/") };
        Window<PVZ_WindowSamplePlayerInfo>("PVZ_WindowSamplePlayerInfo").init(sample);
        string shortInfo = Run("wait 0.3", "show PVZ_WindowSamplePlayerInfo");
        Assert.Contains("nicknameLabel label=\"Eve\"", shortInfo);
        Assert.Contains("gradeLabel label=\"33\"", shortInfo);
        Assert.Contains("GET /face/6.jpg", ServerLog.ToString());
    }

    [Fact]
    public void PlayerInfoWithoutPlayerDataKeepsItsLabels()
    {
        // With no player data, the level label stays empty and the friend button is scaled to
        // zero.
        game_manager.Player = null;
        string info = Run("open PVZ_windowPlayerInfo", "wait 0.5", "show PVZ_windowPlayerInfo");
        Assert.Contains("level label=\"\"", info);
        Assert.Equal(Vector3.zero, Window<PVZ_windowPlayerInfo>("PVZ_windowPlayerInfo").friendBT.transform.localScale);
    }

    [Fact]
    public void InputNameGetsAFreeNameAndSendsTheNicknameAndFace()
    {
        // An existsuser reply of "0" means the name is free. The first verify refuses with a
        // message.
        Reply("pvz/index.php/api/existsuser", "0");
        Reply("pvz/index.php/sdk/verify", "{\"status\":\"0\",\"msg\":\"Name refused\"}");
        string win = Run("open PVZ_windowInputName", "wait 0.5", "show PVZ_windowInputName");
        Assert.Contains("Labelname label=\"Choose your name and face\"", win);
        foreach (string button in new[] { "button_ok", "button_left", "button_right" }) Assert.Contains(button + " [button]", win);
        string name = Window<PVZ_windowInputName>("PVZ_windowInputName").inputName.text;
        // The generated name is requested verbatim. The trailing space marks the end of the
        // requested path in the log.
        Assert.Contains("GET /pvz/index.php/api/existsuser?nickname=" + name + " ", ServerLog.ToString());
        Assert.Matches("^(Ash|Bay|Cole|Dale|Eve|Fay|Gray|Hale|Ivy|Jay|Kent|Lee|May|Nash|Oak|Park|Quinn|Reed|Snow|Tate)[A-Z]", name);

        // Two clicks right and one left are expected to send yk_face=2 with the name.
        Run("click PVZ_windowInputName/button_right", "click PVZ_windowInputName/button_right", "click PVZ_windowInputName/button_left", "click PVZ_windowInputName/button_ok", "wait 0.5");
        Assert.Contains("GET /pvz/index.php/sdk/verify?platform=android&yk_nickname=" + name + "&yk_face=2 ", ServerLog.ToString());
        Assert.Contains("errorLabel label=\"Name refused\"", Run("show PVZ_messagebox_lineError"));

        // A verify status of "1" stores the returned cookie. The cookie is cleared at once so it
        // does not carry into other tests.
        Reply("pvz/index.php/sdk/verify", "{\"status\":\"1\",\"pvz_ios_cookie\":\"c00kie\"}");
        Run("click PVZ_windowInputName/button_ok", "wait 0.5");
        string cookie = PVZ_networkManager.PVZ_Cookie;
        PVZ_networkManager.PVZ_Cookie = string.Empty;
        Assert.Equal("c00kie", cookie);
        Assert.False(Window<PVZ_windowInputName>("PVZ_windowInputName").gameObject.activeSelf);
    }

    [Fact]
    public void InputNameAsksAgainForATakenNameAndRefusesAnEmptyOne()
    {
        // A reply of "1" means the name is taken. The window keeps asking for new names and leaves
        // the field empty meanwhile.
        Reply("pvz/index.php/api/existsuser", "1");
        Run("open PVZ_windowInputName");
        // wait would await the endless asking; frames run by hand instead, until it has asked three times.
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        // Splitting on "existsuser?" gives more than three parts only after at least three
        // requests. The ten-second limit bounds the loop.
        while (ServerLog.ToString().Split("existsuser?").Length <= 3 && clock.Elapsed.TotalSeconds < 10)
        {
            Engine.Frame(1f / 30f);
            System.Threading.Thread.Sleep(5);
        }
        PVZ_windowInputName win = Window<PVZ_windowInputName>("PVZ_windowInputName");
        Assert.Equal("", win.inputName.text);
        Assert.True(ServerLog.ToString().Split("existsuser?").Length > 3);
        // Once a name is free, the asking stops and the field is filled.
        Reply("pvz/index.php/api/existsuser", "0");
        Run("wait 0.5");
        Assert.NotEqual("", win.inputName.text);

        win.inputName.text = "";
        // An empty name is refused in the window itself, and no verify request is sent.
        Run("click PVZ_windowInputName/button_ok", "wait 0.3");
        Assert.Contains("errorLabel label=\"Please enter a name.\"", Run("show PVZ_messagebox_lineError"));
        Assert.DoesNotContain("sdk/verify", ServerLog.ToString());
    }

    [Fact]
    public void SettingsShowTheServerAndOpenThePictureOrSettingsWindow()
    {
        // The server label shows host and port. No feedback button is drawn.
        string win = Run("open PVZ_WindowSystemSetting", "wait 0.3", "show PVZ_WindowSystemSetting");
        Assert.Contains("serverName label=\"127.0.0.1:" + Server.Port + "\"", win);
        Assert.DoesNotContain("buttonFeedback", win);
        // At the player's grade of 12, the album opens and the settings window hides. At grade 11
        // the error appears and settings stay open.
        Run("click PVZ_WindowSystemSetting/Button_Picture", "wait 0.3");
        Assert.True(Window<PVZ_windowPicture>("PVZ_windowPicture").gameObject.activeSelf);
        Assert.False(Window<PVZ_WindowSystemSetting>("PVZ_WindowSystemSetting").gameObject.activeSelf);

        game_manager.Player.grade = 11;
        Run("open PVZ_WindowSystemSetting", "wait 0.3", "click PVZ_WindowSystemSetting/Button_Picture", "wait 0.3");
        Assert.Contains("errorLabel label=\"The album opens at level 12.\"", Run("show PVZ_messagebox_lineError"));
        Assert.True(Window<PVZ_WindowSystemSetting>("PVZ_WindowSystemSetting").gameObject.activeSelf);
        Run("click PVZ_WindowSystemSetting/Button_Setting", "wait 0.3");
        Assert.True(Window<PVZ_windowSetting>("PVZ_windowSetting").gameObject.activeSelf);
    }

    [Fact]
    public void ServerChooserSetsThePathAndKeepsItsChoice()
    {
        // The popup entry lacks the leading "127", which comes from the typed input. SetSerPath
        // joins the two into the full http path and saves the input under "data1".
        string dot = ".0.0.1:" + Server.Port;
        Assert.DoesNotContain("input", Run("open WindowChooseServerPathForDebug", "wait 0.3", "show WindowChooseServerPathForDebug"));
        Run("select WindowChooseServerPathForDebug/popupList " + dot, "type WindowChooseServerPathForDebug/input 127");
        WindowChooseServerPathForDebug chooser = Window<WindowChooseServerPathForDebug>("WindowChooseServerPathForDebug");
        PVZ_networkManager.ServerPath = string.Empty;
        Assert.True(chooser.SetSerPath());
        Assert.Equal("http://127.0.0.1:" + Server.Port, PVZ_networkManager.ServerPath);
        Assert.Equal("127", PlayerPrefs.GetString("data1"));

        // The popup is changed after the path was set. On reopening, the window shows the choice
        // that SetSerPath saved, with "127" in the input.
        Run("select WindowChooseServerPathForDebug/popupList 127.0.0.1:" + Server.Port);
        chooser.hideWindow();
        string reopened = Run("wait 0.3", "open WindowChooseServerPathForDebug", "wait 0.3", "show WindowChooseServerPathForDebug");
        Assert.Contains("input input=\"127\"", reopened);
        Assert.Contains("selection=\"" + dot + "\"", reopened);
    }
}

// activities: the daily activity window, the event windows (current and past event, tiers,
// claims, tool tips), group buying, the celebration buttons, the daily login award, the rewards
// hub and the membership cards, each through the player against the server stand-in.
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test starts from the player and a server that answers each request path with the reply set
/// by Reply. Clicks and waits go through Run, which returns the screen text for show. Window finds
/// an open window by its path.
/// </summary>
public class ActivitiesTests : GameTest
{
    /// <summary>
    /// This is the warehouse reply path. OpenDaily and OpenVipBuy answer it with an XML tool list,
    /// and the medal and card counts on screen come from that list.
    /// </summary>
    private const string Warehouse = "pvz/index.php/Warehouse/index";

    /// <summary>
    /// This is the daily panel's data, passed straight to initPanle. allAPoint 45 is checked in
    /// three places: on the point label, on the player's activity and as a slider value near 0.45.
    /// The aTool states 2, 1 and 3 belong to tools 510, 511 and 512. The exchange list holds the
    /// tools that can be traded for medals.
    /// </summary>
    private const string Daily = "{\"allAPoint\":\"45\",\"task\":{\"finish_num\":\"1\",\"item\":["
        + "{\"name\":\"Win a battle\",\"count\":\"1\",\"finish\":\"3\",\"aPoint\":\"10\"},{\"name\":\"Sign in\",\"count\":\"1\",\"finish\":\"1\",\"aPoint\":\"5\"}]},"
        + "\"aTool\":[{\"toolId\":\"510\",\"state\":\"2\"},{\"toolId\":\"511\",\"state\":\"1\"},{\"toolId\":\"512\",\"state\":\"3\"}],"
        + "\"exchange\":[{\"toolId\":\"513\"},{\"toolId\":\"514\"},{\"toolId\":\"515\"},{\"toolId\":\"516\"}]}";

    /// <summary>
    /// Builds a getlibao reply in which can sets the claims left and hasOld sets whether ButtonLast
    /// is enabled. With can "1", can_reward_cnt and total_reward_cnt give "Claims left: 1 of 3.",
    /// and reward_total gives "Bonus given: 40.". Tests change status by string replacement: 1
    /// reads Running, 2 shows the closing line built from close, and 0 reads Not started.
    /// </summary>
    private static string Libao(string can, string hasOld)
    {
        return "{\"start\":\"12-01\",\"end\":\"12-31\",\"status\":\"1\",\"close\":\"01-07\",\"has_old\":\"" + hasOld + "\",\"reward_info\":{\"can_reward_cnt\":\"" + can
            + "\",\"to_money\":\"100\",\"give_money\":\"20\",\"reward_total\":\"40\",\"total_reward_cnt\":\"3\",\"tools\":[{\"id\":\"510\",\"num\":\"2\"}]}}";
    }

    /// <summary>
    /// The last node in the network group's list is the newest request, whether a click or a reply
    /// handler queued it. Asserting on it right after a click therefore checks the request that the
    /// click made.
    /// </summary>
    private static string LastUrl()
    {
        return PVZ_networkManager.netGroup.netNodeList[PVZ_networkManager.netGroup.netNodeList.Count - 1].URL;
    }

    /// <summary>
    /// Runs frames until the reply shows, so a banner it raises (two seconds) is still up: a wait
    /// also awaits the requests that the reply sends, which can take longer. (A wait ends on the
    /// frame of the last reply; a window that reply opened starts on the next, hence "wait 0.1".)
    /// </summary>
    private static void Until(System.Func<bool> shown)
    {
        // Each pass sleeps 5 ms of real time and then steps one frame of 1/30 s. The loop stops as
        // soon as shown returns true, or after 300 frames (ten seconds of game time) without
        // failing, so a missing reply shows up in the next assertion.
        for (int i = 0; i < 300 && !shown(); i++)
        {
            System.Threading.Thread.Sleep(5);
            Engine.Frame(1f / 30f);
        }
    }

    /// <summary>
    /// The warehouse holds 7 of tool 509, which the window shows as the medal count xunzhang_mun.
    /// The window first gets half a second to open. Its panel is then filled by calling initPanle
    /// directly with the Daily data, not through a server reply.
    /// </summary>
    private PVZ_window_activity OpenDaily()
    {
        Reply(Warehouse, "<warehouse><tools><item id=\"509\" amount=\"7\"/></tools></warehouse>");
        Run("open PVZ_window_activity", "wait 0.5");
        PVZ_window_activity window = Window<PVZ_window_activity>("PVZ_window_activity");
        window.initPanle(JsonMapper.ToObject<PVZ_json_foractivity>(Daily));
        return window;
    }

    [Fact]
    public void DailyWindowShowsTasksAndClaimsMilestonesAndMedals()
    {
        // The exchange reply and the getactTool reply echo the ids the clicks ask for, 513 and
        // 510. The next test shows that a different echo is ignored.
        Reply("amf/ApiActivity.exchange", "513");
        Reply("amf/ApiActivity.getactTool", "510");
        Reply("pvz/index.php/sign/GetPlayerSignInfo", "{}");
        PVZ_window_activity window = OpenDaily();

        string screen = Run("wait 3", "show PVZ_window_activity");
        // The point label, the player's activity and the slider all come from allAPoint 45. qNum
        // and the two task buttons come from the task item list.
        Assert.Contains("point label=\"45\"", screen);
        Assert.Contains("xunzhang_mun label=\"7\"", screen);
        Assert.Contains("111 [button]", screen);
        Assert.Contains("999 [button]", screen);
        Assert.Contains("qNum label=\"+5\"", screen);
        // Button_30 claims tool 510, which has state 2, and it is the only milestone button that
        // is on. Button_50 and Button_90 stay off. Of the exchange buttons, Button_6 is on and
        // Button_10 is off.
        Assert.Contains("Button_30 [button]", screen);
        Assert.Contains("Button_50 [button off]", screen);
        Assert.Contains("Button_90 [button off]", screen);
        Assert.Contains("Button_6 [button]", screen);
        Assert.Contains("Button_10 [button off]", screen);
        Assert.Equal(45, game_manager.Player.activity);
        Assert.InRange(window.activity_bar.sliderValue, 0.44f, 0.46f);
        // hy03 stays hidden until TagButton_1 switches tabs; the switch also hides hy30.
        Assert.False(window.hy03.activeSelf);

        Run("click PVZ_window_activity/tap/TagButton_1");
        Assert.True(window.hy03.activeSelf);
        Assert.False(window.hy30.activeSelf);

        // Button_3 exchanges for tool 513. The medal count drops from 7 to 4, a cost of 3.
        // Button_6 then turns off and an award banner names "Seed pack x1".
        Run("click PVZ_window_activity/Button_3");
        Assert.Contains("a=exchange&par[]=513", LastUrl());
        screen = Run("wait 0.5", "show");
        Assert.Contains("xunzhang_mun label=\"4\"", screen);
        Assert.Contains("Button_6 [button off]", screen);
        Assert.Contains("label=\"Seed pack x1\"", screen);

        // Claiming the milestone sends getactTool for 510 and leaves Button_30 off afterwards.
        Run("click PVZ_window_activity/Button_30");
        Assert.Contains("a=getactTool&par[]=510", LastUrl());
        Assert.Contains("Button_30 [button off]", Run("wait 0.5", "show PVZ_window_activity"));

        // Going to sign-in opens PVZ_signWindowNew and hides the activity window, while the title
        // bar stays.
        Run("click PVZ_window_activity/Button_tosign", "wait 0.5");
        Assert.True(Window<PVZ_signWindowNew>("PVZ_signWindowNew").gameObject.activeSelf);
        Assert.False(window.gameObject.activeSelf);
        Assert.NotNull(Window<PVZ_title>("PVZ_title"));
    }

    [Fact]
    public void DailyClaimAnsweredOtherwiseChangesNothing()
    {
        // Here the replies do not echo the ids asked for: 514 answers an exchange of 513, and 0
        // answers a claim of 510. The medals stay at 7, Button_30 stays on and no award window
        // opens.
        Reply("amf/ApiActivity.exchange", "514");
        Reply("amf/ApiActivity.getactTool", "0");
        OpenDaily();
        string screen = Run("click PVZ_window_activity/Button_3", "click PVZ_window_activity/Button_30", "wait 0.5", "show");
        Assert.Contains("xunzhang_mun label=\"7\"", screen);
        Assert.Contains("Button_30 [button]", screen);
        Assert.DoesNotContain("PVZ_windowbattleAward", screen);
    }

    [Fact]
    public void EventWindowShowsCurrentAndPastEventAndClaimsTheShownOne()
    {
        // The current event can be claimed once and a past event exists. setlibao answers with two
        // of tool 510, which the tooltip and award call "Bronze box".
        Reply("amf/guide.getlibao", Libao("1", "true"));
        Reply("amf/guide.setlibao", "{\"tools\":[{\"id\":\"510\",\"num\":\"2\"}]}");
        string screen = Run("open WindowActivityCZLB", "wait 0.5", "show WindowActivityCZLB");
        Assert.Contains("DesLabel02 label=\"Bonus given: 40. Claims left: 1 of 3.\"", screen);
        Assert.Contains("TimeLabel label=\"Event time: 12-01--12-31\"", screen);
        Assert.Contains("ActivityStateLabel label=\"Running\"", screen);
        Assert.Contains("ButtonLast [button]", screen);
        Assert.Contains("ButtonGetReward [button]", screen);

        // Holding the tool icon shows its tooltip. The release before the next step hides it
        // again.
        Run("press WindowActivityCZLB/ContentRoot/ButtonActivityTool", "wait 0.3");
        Assert.Contains("Title label=\"Bronze box\"", Run("show WindowActivityToolTips"));
        Run("release WindowActivityCZLB/ContentRoot/ButtonActivityTool", "wait 0.5");

        // The past event's reply has no claims left and status 2. ButtonLast asks getlibao with
        // par 1, and the window then shows the closing line from close and turns the claim button
        // off.
        Reply("amf/guide.getlibao", Libao("0", "true").Replace("\"status\":\"1\"", "\"status\":\"2\""));
        Run("click WindowActivityCZLB/ActivityTypeTabSystem/ButtonLast");
        Assert.Contains("a=getlibao&par[]=1", LastUrl());
        screen = Run("wait 0.5", "show WindowActivityCZLB");
        Assert.Contains("DesLabel01 label=\"This event closed at 01-07.\"", screen);
        Assert.Contains("ButtonGetReward [button off]", screen);

        // This reload has status 0 and has_old false. ButtonCurrent reloads the current event with
        // one claim left, and claiming sends setlibao with par 0. The count then reads 0 of 3
        // although the reload said 1, so the claim lowers the shown count itself, and at 0 the
        // claim button goes off. ButtonLast goes off because has_old is false, and the reply's
        // tools appear as "Bronze box x2".
        Reply("amf/guide.getlibao", Libao("1", "false").Replace("\"status\":\"1\"", "\"status\":\"0\""));
        Run("click WindowActivityCZLB/ActivityTypeTabSystem/ButtonCurrent", "wait 0.5", "click WindowActivityCZLB/ButtonGetReward");
        Assert.Contains("a=setlibao&par[]=0", LastUrl());
        screen = Run("wait 0.5", "show");
        Assert.Contains("Claims left: 0 of 3.", screen);
        Assert.Contains("ActivityStateLabel label=\"Not started\"", screen);
        Assert.Contains("ButtonGetReward [button off]", screen);
        Assert.Contains("ButtonLast [button off]", screen);
        Assert.Contains("label=\"Bronze box x2\"", screen);
    }

    [Fact]
    public void RefusedLoadKeepsTheShownEventAndAMissingClaimReplyKeepsTheCount()
    {
        Reply("amf/guide.getlibao", Libao("1", "true"));
        Run("open WindowActivityCZLB", "wait 0.5");
        // A reply with response 0 shows its data as the error text. The current event stays on
        // screen with its count of 1.
        Reply("amf/guide.getlibao", "<reply><response>0</response><data>No past event</data></reply>");
        string screen = Run("click WindowActivityCZLB/ActivityTypeTabSystem/ButtonLast", "wait 0.5", "show");
        Assert.Contains("errorLabel label=\"No past event\"", screen);
        Assert.Contains("Claims left: 1 of 3.", screen);

        Run("click WindowActivityCZLB/ButtonGetReward");
        Assert.Contains("a=setlibao&par[]=0", LastUrl());
        screen = Run("wait 0.5", "show");
        Assert.Contains("404", screen);
        Assert.Contains("Claims left: 1 of 3.", screen);
        Assert.Contains("ButtonGetReward [button]", screen);
    }

    [Fact]
    public void TierWindowsClaimTheChosenTier()
    {
        // There are three tiers of total top-up. Type 2 (money 300) has can 1 and is the only one
        // claimable; type 3 (900) has can 0. Rows are named 0000, 0001 and so on, with the 900
        // tier first as 0000 and type 2 as 0001.
        Reply("amf/guide.getCurAccBig", "{\"start\":\"1\",\"end\":\"2\",\"status\":\"1\",\"has_old\":\"false\",\"reward_info\":["
            + "{\"type\":\"1\",\"can\":\"2\",\"money\":\"100\",\"tools\":[]},{\"type\":\"2\",\"can\":\"1\",\"money\":\"300\",\"tools\":[{\"id\":\"511\",\"num\":\"1\"}]},"
            + "{\"type\":\"3\",\"can\":\"0\",\"money\":\"900\",\"tools\":[]}]}");
        Reply("amf/guide.setAccBig", "{\"tools\":[{\"id\":\"511\",\"num\":\"1\"}]}");
        // The extra 0.1 s wait lets the rows built from the reply appear before show reads them.
        // Carriage returns are stripped so that the row and its description match on one line
        // break.
        string screen = Run("open WindowActivityLJCZ", "wait 0.5", "wait 0.1", "show WindowActivityLJCZ/ContentRoot");
        Assert.Contains("0000 [button]\n    Des label=\"Top up 900 in total\"", screen.Replace("\r", ""));
        // Choosing row 0000 (can 0) leaves the claim button off. Clicking the reward icon inside
        // row 0001 selects that tier and turns the button on.
        Run("click WindowActivityLJCZ/ContentRoot/0000");
        Assert.Contains("ButtonGetReward [button off]", Run("show WindowActivityLJCZ"));
        Run("click WindowActivityLJCZ/ContentRoot/0001/RewardContent/ButtonActivityTool");
        Assert.Contains("ButtonGetReward [button]", Run("show WindowActivityLJCZ"));
        Run("click WindowActivityLJCZ/ButtonGetReward");
        // setAccBig sends 0 and the tier type 2. Its reply marks row 0001 with HasGeted and turns
        // the claim button off again.
        Assert.Contains("a=setAccBig&par[]=0&par[]=2", LastUrl());
        Run("wait 0.5");
        WindowActivityLJCZ ljcz = Window<WindowActivityLJCZ>("WindowActivityLJCZ");
        Assert.True(ljcz.ContentRoot.transform.Find("0001/HasGeted").gameObject.activeSelf);
        Assert.Contains("ButtonGetReward [button off]", Run("show WindowActivityLJCZ"));

        // topup_total 350 is shown as the amount topped up during the event. Row 0001 is the type
        // 1 tier with can 1, so claiming it sends getSumtimeReward with 0 and 1.
        Reply("amf/guide.getSumtimeAct", "{\"start\":\"1\",\"end\":\"2\",\"status\":\"1\",\"has_old\":\"false\",\"topup_total\":\"350\",\"reward_info\":["
            + "{\"type\":\"1\",\"can\":\"1\",\"money\":\"100\",\"tools\":[]},{\"type\":\"2\",\"can\":\"0\",\"money\":\"500\",\"tools\":[]}]}");
        Assert.Contains("Des label=\"Topped up during the event: 350\"", Run("open WindowActivityXSCZ", "wait 0.5", "wait 0.1", "show WindowActivityXSCZ"));
        Run("click WindowActivityXSCZ/ContentRoot/0001", "click WindowActivityXSCZ/ButtonGetReward");
        Assert.Contains("a=getSumtimeReward&par[]=0&par[]=1", LastUrl());

        // This is a ranking event with status 3. Rank A has can 0 and carries Bob's user record,
        // which fills NickName. The claim button starts off; choosing B (can 1) and claiming sends
        // setPaiming with 0 and B.
        Reply("amf/guide.getPaiming", "{\"start\":\"1\",\"end\":\"2\",\"status\":\"3\",\"has_old\":\"false\",\"reward_info\":{"
            + "\"A\":{\"can\":\"0\",\"content\":[],\"user\":{\"nickname\":\"Bob\",\"grade\":\"30\",\"rank\":\"1\",\"vip_grade\":\"0\",\"vip_etime\":\"0\",\"face\":\"3\"}},"
            + "\"B\":{\"can\":\"1\",\"content\":[]},\"C\":{\"can\":\"2\",\"content\":[]}}}");
        screen = Run("open WindowActivityPMHD", "wait 0.5", "show WindowActivityPMHD");
        Assert.Contains("NickName label=\"Bob\"", screen);
        Assert.Contains("ButtonGetReward [button off]", screen);
        Run("click WindowActivityPMHD/B", "click WindowActivityPMHD/ButtonGetReward");
        Assert.Contains("a=setPaiming&par[]=0&par[]=B", LastUrl());

        // In the spending tiers, num 250, pre 200 and next 500 fill the description line. Row 0002
        // leaves the claim button off, while row 0001 turns it on.
        Reply("amf/guide.getGuideInfo", "{\"num\":\"250\",\"pre\":\"200\",\"next\":\"500\",\"storeObject\":["
            + "{\"num\":\"100\",\"type\":\"1\",\"content\":[]},{\"num\":\"200\",\"type\":\"0\",\"content\":[]},{\"num\":\"500\",\"type\":\"0\",\"content\":[]}]}");
        screen = Run("open WindowActivityXFJL", "wait 0.5", "wait 0.1", "click WindowActivityXFJL/ContentRoot/0002", "show WindowActivityXFJL");
        Assert.Contains("Des label=\"Spent: 250. Last tier: 200. Next tier: 500.\"", screen);
        Assert.Contains("ButtonGetReward [button off]", screen);
        Assert.Contains("ButtonGetReward [button]", Run("click WindowActivityXFJL/ContentRoot/0001", "show WindowActivityXFJL"));
    }

    [Fact]
    public void TierWindowsOpenedWithNoTierClaimableKeepTheClaimButtonOff()
    {
        // Every tier has can 2 or 0, and the spending window's only tier is 100 against 50 spent.
        // The same reply answers all three top-up windows. No window offers a claim when it opens,
        // so each shows its claim button off.
        string tiers = "{\"start\":\"1\",\"end\":\"2\",\"status\":\"1\",\"has_old\":\"false\",\"topup_total\":\"0\",\"reward_info\":[{\"type\":\"1\",\"can\":\"2\",\"money\":\"100\",\"tools\":[]},{\"type\":\"2\",\"can\":\"0\",\"money\":\"500\",\"tools\":[]}]}";
        foreach (string a in new[] { "getCurAccSmall", "getCurAccBig", "getSumtimeAct" }) Reply("amf/guide." + a, tiers);
        Reply("amf/guide.getGuideInfo", "{\"num\":\"50\",\"pre\":\"0\",\"next\":\"100\",\"storeObject\":[{\"num\":\"100\",\"type\":\"1\",\"content\":[]}]}");
        foreach (string w in new[] { "CZSL", "LJCZ", "XSCZ", "XFJL" })
            Assert.Contains("ButtonGetReward [button off]", Run("open WindowActivity" + w, "wait 0.5", "wait 0.1", "show WindowActivity" + w));
    }

    [Fact]
    public void CaveEventNeedsLevelEightThenAsksForTheCave()
    {
        // Status 0 reads "Not started". The background HDBG is shown and EnterButton sits at the
        // asserted local position.
        Reply("amf/guide.getanye", "{\"start\":\"1\",\"end\":\"2\",\"status\":\"0\",\"type\":\"2\"}");
        Run("open PVZ_ActivityIntegrate", "open WindowActivityAYHD", "wait 0.5");
        WindowActivityAYHD window = Window<WindowActivityAYHD>("WindowActivityAYHD");
        Assert.True(window.HDBG.gameObject.activeSelf);
        Assert.Equal(new Vector3(114, -200, -108), window.EnterButton.transform.localPosition);
        Assert.Contains("ActivityStateLabel label=\"Not started\"", Run("show WindowActivityAYHD"));

        // At grade 7 the cave button shows the level 8 message. At grade 8 it asks for the cave
        // with id 7 and type private_2. Once that is handled, both the event window and
        // PVZ_ActivityIntegrate close.
        game_manager.Player.grade = 7;
        Assert.Contains("label=\"This opens at level 8.\"", Run("click WindowActivityAYHD/ButtonToCave", "show"));
        game_manager.Player.grade = 8;
        Run("click WindowActivityAYHD/ButtonToCave");
        Assert.Contains("/pvz/index.php/cave/index/id/7/type/private_2?", LastUrl());
        Run("wait 0.5");
        Assert.False(window.gameObject.activeSelf);
        Assert.False(Window<PVZ_ActivityIntegrate>("PVZ_ActivityIntegrate").gameObject.activeSelf);
    }

    [Fact]
    public void GroupBuyingBuysAndExchangesForPoints()
    {
        // setgroupbuy answers with the new point total, 30.
        Reply("amf/guide.setgroupbuy", "{\"result\":\"30\"}");
        Run("open PVZ_GroupBuying", "wait 0.5");
        PVZ_GroupBuying window = Window<PVZ_GroupBuying>("PVZ_GroupBuying");
        // The window is filled directly by InitUI. Item 513 has can 1 and item 514 has can 0.
        // Exchanging for tool 515 costs 20 points against the 10 held, so its button is off.
        window.InitUI(JsonMapper.ToObject<GroupBuyingInfo>("{\"end\":\"12-31\",\"reward_info\":["
            + "{\"merchandise_id\":\"513\",\"max_buy_cnt\":\"1\",\"original_price\":\"90\",\"present_price\":\"60\",\"can\":\"1\"},"
            + "{\"merchandise_id\":\"514\",\"max_buy_cnt\":\"2\",\"original_price\":\"50\",\"present_price\":\"40\",\"can\":\"0\"}],"
            + "\"integral_tools\":{\"integral\":\"10\",\"tools\":[{\"id\":\"515\",\"score\":\"20\"}]}}"));
        string screen = Run("show PVZ_GroupBuying");
        Assert.Contains("myScore label=\"My points: 10\"", screen);
        Assert.Contains("NowPrice label=\"Now: 60\"", screen);
        Assert.Contains("BuyButton [button off]", screen);
        Assert.Contains("ExChangeButton [button off]", screen);

        // The points label is read directly so that Until can wait for it to change. The "Bought."
        // banner lasts only two seconds.
        UILabel score = window.MyScoreLabel.transform.Find("myScore").GetComponent<UILabel>();
        Run("click PVZ_GroupBuying/BuyGood1/BuyButton");
        Assert.Contains("a=setgroupbuy&par[]=0", LastUrl());
        // After buying, the points show the reply's result of 30, and no BuyButton is left on.
        Until(() => score.text != "My points: 10");
        screen = Run("show");
        Assert.Contains("myScore label=\"My points: 30\"", screen);
        Assert.Contains("label=\"Bought.\"", screen);
        Assert.DoesNotContain("BuyButton [button]", screen);

        // Result -1 is a failed exchange: a banner says so and the points stay at 30.
        Reply("amf/guide.exchInteByUser", "{\"result\":\"-1\"}");
        screen = Run("click PVZ_GroupBuying/RewardItemParent/0/ExChangeButton", "wait 0.5", "show");
        Assert.Contains("a=exchInteByUser&par[]=515", LastUrl());
        Assert.Contains("label=\"The exchange failed.\"", screen);
        Assert.Contains("myScore label=\"My points: 30\"", screen);

        // Result 0 is a success: 30 minus the cost of 20 leaves 10. That is below the cost, so the
        // exchange button turns off.
        Reply("amf/guide.exchInteByUser", "{\"result\":\"0\"}");
        Run("click PVZ_GroupBuying/RewardItemParent/0/ExChangeButton");
        Until(() => score.text != "My points: 30");
        screen = Run("show");
        Assert.Contains("label=\"Exchanged.\"", screen);
        Assert.Contains("myScore label=\"My points: 10\"", screen);
        Assert.Contains("ExChangeButton [button off]", screen);
    }

    [Fact]
    public void CelebrationButtonsShowCountsAndClickOnlyWithoutADrag()
    {
        Run("open PVZ_ChongZhiActivity", "wait 0.5");
        // The player flags are set before the state is applied. conlogin with can 2 gives
        // ContinueLogin its count of 2 and its sprite. first with can 0 shows no FirstReward, the
        // big wheel button shows, and no ActivityChongZhiButton3 appears.
        game_manager.Player.has_reward_first = "2";
        game_manager.Player.has_dial_act = "1";
        PVZ_ChongZhiActivity bar = Window<PVZ_ChongZhiActivity>("PVZ_ChongZhiActivity");
        bar.SetChongZhiActivityWindow(JsonMapper.ToObject<ActivityStateClass>("{\"conlogin\":{\"can\":\"2\"},\"groupbuy\":null,\"first\":{\"can\":\"0\"}}"));
        string screen = Run("show PVZ_ChongZhiActivity");
        Assert.Contains("ContinueLogin [button]", screen);
        Assert.Contains("ActivityCount label=\"2\"", screen);
        Assert.Contains("Background sprite=ContinueLogin", screen);
        Assert.DoesNotContain("FirstReward", screen);
        Assert.Contains("bigwheelicon [button]", screen);
        Assert.DoesNotContain("ActivityChongZhiButton3", screen);

        int clicks = 0;
        // OnClickHandle is replaced so the test can count clicks. A press, a 5-pixel drag and a
        // release is not a click; a plain press and release is one.
        bar.transform.Find("ContinueLogin").GetComponent<CelebrationContenButton>().OnClickHandle = () => clicks++;
        Run("press PVZ_ChongZhiActivity/ContinueLogin", "drag PVZ_ChongZhiActivity/ContinueLogin 5 0", "release PVZ_ChongZhiActivity/ContinueLogin");
        Assert.Equal(0, clicks);
        Run("press PVZ_ChongZhiActivity/ContinueLogin", "release PVZ_ChongZhiActivity/ContinueLogin");
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void DayAwardCreditsItsAmountAndAnyButtonCloses()
    {
        Run("wait 0.5");
        // Money is read before the window opens, and num is set to 50 right after opening. Half a
        // second later Money is 50 higher, so the window reads num after that point.
        long money = game_manager.Player.Money;
        Run("open PVZ_dayAwardWindow");
        PVZ_dayAwardWindow window = Window<PVZ_dayAwardWindow>("PVZ_dayAwardWindow");
        window.num.text = "50";
        Run("wait 0.5");
        Assert.Equal(money + 50, game_manager.Player.Money);
        Assert.StartsWith("Daily login reward of ", window.font.text);
        // ButtonSure closes the award window and shows the main window.
        Run("click PVZ_dayAwardWindow/ButtonSure", "wait 0.5");
        Assert.False(window.gameObject.activeSelf);
        Assert.True(Window<PVZ_windowMain>("PVZ_windowMain").gameObject.activeSelf);

        // This is a continuous-login reward row. Type 2 shows the JinJuan sprite, and the second
        // argument, "3", gives "Day 3".
        ButtonRewardLXDL reward = game_manager.Create_NGUI_Obj("ButtonRewardLXDL").GetComponent<ButtonRewardLXDL>();
        reward.InitUI(JsonMapper.ToObject<ActivityContinuousLoginRewardInfo>("{\"type\":\"2\",\"num\":\"30\"}"), "3");
        Assert.Equal("JinJuan", reward.Reward.spriteName);
        Assert.Equal("Day 3", reward.Des.text);
    }

    [Fact]
    public void RewardsHubSwitchesItsPanels()
    {
        // The hub's panel list has entries 000 to 007 but no 005. The day-log window opens first,
        // with the hub as its father window.
        string screen = Run("open PVZ_scholarshipWindow", "wait 1", "show PVZ_scholarshipWindow/pg");
        foreach (string entry in new[] { "000", "001", "002", "003", "004", "006", "007" }) Assert.Contains(entry + " [button]", screen);
        Assert.DoesNotContain("005", screen);
        PVZ_dayLogWindow dayLog = Window<PVZ_dayLogWindow>("PVZ_dayLogWindow");
        Assert.Same(Window<PVZ_scholarshipWindow>("PVZ_scholarshipWindow"), dayLog.GetFatherWindow());

        // Entry 003 hides the day log and shows the limited-time window, which is found under the
        // path PVZ_limitTimeConsumeMoneyWindow and has the type PVZ_limitChargeMoneyWindow1. Entry
        // 000's icon background is then plain white.
        Run("click PVZ_scholarshipWindow/pg/003", "wait 1");
        Assert.False(dayLog.gameObject.activeSelf);
        PVZ_limitChargeMoneyWindow1 limit = Window<PVZ_limitChargeMoneyWindow1>("PVZ_limitTimeConsumeMoneyWindow");
        Assert.True(limit.gameObject.activeSelf);
        Assert.Equal(new Color32(255, 255, 255, 255), (Color32)Window<PVZ_myScholarship>("PVZ_scholarshipWindow/pg/000").ico_BG.color);

        // Closing the hub also hides the panel it had open, and the title bar stays.
        Run("click PVZ_scholarshipWindow/close", "wait 1");
        Assert.False(limit.gameObject.activeSelf);
        Assert.False(Window<PVZ_scholarshipWindow>("PVZ_scholarshipWindow").gameObject.activeSelf);
        Assert.NotNull(Window<PVZ_title>("PVZ_title"));
    }

    /// <summary>
    /// The warehouse argument fills the reply's tool list. Tool 499 is counted in labelNum_01 and
    /// tool 500 in labelNum_02. The useOf reply sets vip_etime 86400 seconds ahead of now. The buy
    /// window is opened by hand, given PVZ_VipWindows as its father, and started with the warehouse
    /// entries for 499 and 500.
    /// </summary>
    private PVZ_windowVipBuy OpenVipBuy(string warehouse)
    {
        Reply(Warehouse, "<warehouse><tools>" + warehouse + "</tools></warehouse>");
        Reply("amf/tool.useOf", "{\"append\":{\"vip_etime\":\"" + (game_manager.GetTimeStamp() + 86400) + "\"}}");
        Run("open PVZ_title", "open PVZ_VipWindows", "wait 0.5");
        PVZ_windowVipBuy window = NGUI_manager.openWindow("PVZ_VIPbuy", null).GetComponent<PVZ_windowVipBuy>();
        window.SetFatherWindow(Window<PVZ_VipWindows>("PVZ_VipWindows"));
        window.buy_Init(pvz_wareHouseManager.getToolByIDfromToolWareHouseList(499), pvz_wareHouseManager.getToolByIDfromToolWareHouseList(500));
        Run("wait 0.5");
        return window;
    }

    [Fact]
    public void MembershipCardsAreUsedOrBoughtThenUsed()
    {
        // Merchandise 77 sells tool 499 for 158 and merchandise 78 sells tool 500 for 388.
        // shop.buy answers "ok".
        Reply("amf/shop.getmerchandises", "[{\"id\":\"77\",\"p_id\":\"499\",\"num\":\"1\",\"price\":\"158\"},{\"id\":\"78\",\"p_id\":\"500\",\"num\":\"1\",\"price\":\"388\"}]");
        Reply("amf/shop.buy", "ok");
        PVZ_windowVipBuy window = OpenVipBuy("<item id=\"499\" amount=\"2\"/>");
        Assert.Equal("2", window.labelNum_01.text);
        Assert.Equal("0", window.labelNum_02.text);

        // With two of tool 499 held, wuPinButton_1 offers to use one. Confirming sends useOf for
        // 499, after which the count falls to 1 and the VIP grade becomes 1.
        Run("click PVZ_VIPbuy/wuPinButton_1", "wait 0.5", "click PVZ_Window_msgItemOption/Button_sure");
        Assert.Contains("m=tool&a=useOf&tid=499&num=1", LastUrl());
        Assert.Contains("label=\"Used 1 month card.\"", Run("wait 0.5", "show"));
        Assert.Equal("1", window.labelNum_01.text);
        Assert.Equal(1, game_manager.Player.VIP_grade);

        // With no tool 500 held, wuPinButton_2 instead selects merchandise 78 for purchase.
        // Confirming buys it, useOf for 500 follows without another click, and 400 − 388 leaves 12
        // diamonds.
        game_manager.Player.RMB = 400;
        Run("click PVZ_VIPbuy/wuPinButton_2", "wait 0.5", "wait 0.1");
        Assert.Equal("78", Window<PVZ_VipWindows>("PVZ_VipWindows").toolID);
        Run("click PVZ_Window_msgItemOption/Button_sure");
        Assert.Contains("m=shop&a=buy&id=78&num=1", LastUrl());
        Run("wait 0.5");
        Assert.Contains("m=tool&a=useOf&tid=500&num=1", LastUrl());
        Assert.Contains("label=\"Used 1 season card.\"", Run("wait 0.5", "show"));
        Assert.Equal(12, game_manager.Player.RMB);
    }

    [Fact]
    public void CardShopWithoutTheCardOrDiamondsBuysNothing()
    {
        // Only merchandise 78 is on sale and the warehouse is empty. With 100 diamonds against a
        // price of 388, confirming shows "Not enough diamonds.", sends no buy and leaves RMB at
        // 100.
        Reply("amf/shop.getmerchandises", "[{\"id\":\"78\",\"p_id\":\"500\",\"num\":\"1\",\"price\":\"388\"}]");
        PVZ_windowVipBuy window = OpenVipBuy("");
        game_manager.Player.RMB = 100;
        Run("click PVZ_VIPbuy/wuPinButton_2", "wait 0.5", "wait 0.1", "click PVZ_Window_msgItemOption/Button_sure");
        Assert.Contains("label=\"Not enough diamonds.\"", Run("show"));
        Assert.DoesNotContain("a=buy", LastUrl());
        Assert.Equal(100, game_manager.Player.RMB);

        // wuPinButton_1, with tool 499 neither held nor on sale, shows an error and closes the buy
        // window.
        string screen = Run("click PVZ_VIPbuy/wuPinButton_1", "wait 1", "show");
        Assert.Contains("errorLabel label=\"No month card is on sale.\"", screen);
        Assert.False(window.gameObject.activeSelf);
    }
}

// activitydungeons: the event list from the dungeon chooser, an event's chapters and levels, the
// timed gate; through the player with the server stand-in's reply files.
using UnityEngine;
using Xunit;

public class ActivityDungeonsTests : GameTest
{
    /// <summary>
    /// There are three events, with state 2 on ids 1 and 2 and state 3 on id 3. Each countdown is
    /// et − now: 7300 − 100 = 7200 s shows "2:0:0", and 3700 − 100 = 3600 s shows "1:0:0". count
    /// gives the challenges left, 5 for Time Gate.
    /// </summary>
    const string Events = "{\"datas\":[" +
        "{\"id\":\"1\",\"count\":\"3\",\"st\":\"0\",\"et\":\"7300\",\"ds\":\"Night chapters\",\"img_id\":\"act1\",\"copy_name\":\"Night Raid\",\"state\":\"2\",\"now\":\"100\"}," +
        "{\"id\":\"3\",\"count\":\"1\",\"st\":\"0\",\"et\":\"0\",\"ds\":\"Soon\",\"img_id\":\"act3\",\"copy_name\":\"Later\",\"state\":\"3\",\"now\":\"0\"}," +
        "{\"id\":\"2\",\"count\":\"5\",\"st\":\"0\",\"et\":\"3700\",\"ds\":\"Timed gates\",\"img_id\":\"act2\",\"copy_name\":\"Time Gate\",\"state\":\"2\",\"now\":\"100\"}]}";
    /// <summary>
    /// The chapter data gives count 4 challenges and a price of 20 per bought attempt. Its helptips
    /// has a &lt;br/&gt; that shows as a line break. Dawn needs grade 10 and Dusk grade 30, which
    /// is above the player's 25.
    /// </summary>
    const string Chapters = "{\"time\":{\"st\":\"63871286400\",\"et\":\"63871891200\"},\"count\":\"4\",\"add_max_count\":\"3\"," +
        "\"helptips\":\"Beat the levels<br/>Win\",\"buyChallagePrice\":\"20\",\"chapters\":[" +
        "{\"id\":\"1\",\"img_id\":\"c1\",\"min_grade\":\"10\",\"name\":\"Dawn\"},{\"id\":\"2\",\"img_id\":\"c2\",\"min_grade\":\"30\",\"name\":\"Dusk\"}]}";
    /// <summary>
    /// First Step has 2 attempts in lcc, a cd_time of 3725 s, one monster 501 with gd 3, and reward
    /// tool 16. Boss Hall has lcc -1 and Spent has lcc 0.
    /// </summary>
    const string Levels = "{\"st\":\"63871286400\",\"et\":\"63871891200\",\"helptips\":\"Timed\",\"le\":[" +
        "{\"id\":\"11\",\"name\":\"First Step\",\"img_id\":\"l1\",\"boss\":\"0\",\"lcc\":\"2\",\"state\":\"1\",\"rest_count_time\":\"100\",\"cd_time\":\"3725\"," +
        "\"reward_tools\":[\"16\"],\"monsters\":[{\"id\":\"501\",\"pi\":\"1\",\"quality_name\":\"A\",\"ak\":\"10\",\"mi\":\"1\",\"hp\":\"100\",\"gd\":\"3\",\"ps\":\"5\",\"sp\":\"7\",\"boss\":\"0\",\"size\":\"1\"}]}," +
        "{\"id\":\"12\",\"name\":\"Boss Hall\",\"img_id\":\"l2\",\"boss\":\"1\",\"lcc\":\"-1\",\"state\":\"3\",\"rest_count_time\":\"0\",\"cd_time\":\"0\",\"reward_tools\":[],\"monsters\":[]}," +
        "{\"id\":\"13\",\"name\":\"Spent\",\"img_id\":\"l3\",\"boss\":\"0\",\"lcc\":\"0\",\"state\":\"2\",\"rest_count_time\":\"0\",\"cd_time\":\"0\",\"reward_tools\":[],\"monsters\":[]}]}";

    // The player data says grade 25; the main screen and title bar are open, the dungeon button
    // has opened the chooser with the events on, and ButtonHuoDong has brought the event list.
    private string OpenEventList()
    {
        // The player is created from this reply, so the level checks below compare against grade
        // 25.
        Reply("pvz/index.php/default/user", "{\"Id\":7,\"NickName\":\"Ann\",\"grade\":25}");
        PVZ_playerProfile_ctrl.CreatePlayer(null);
        Reply("amf/active.getState", "2");
        Reply("amf/fuben.showFubenInfo", "{\"fuben_state\":{\"is_open\":\"1\",\"_lcc\":\"5\"}}");
        Reply("amf/active.getCopy", Events);
        Run("open PVZ_windowMain", "open PVZ_title", "wait 0.5", "click PVZ_windowMain/PVZ_button_Dungeons", "wait 0.5");
        // The returned text is the event list's screen, taken 0.3 s after ButtonHuoDong is
        // clicked.
        return Run("click WindowDungeonsChoose/ButtonHuoDong", "wait 0.3", "show ActivityFubenDungeonsChoose");
    }

    [Fact]
    public void EventListShowsOpenEventsFirstWithTheirCountdown()
    {
        // NGUI's root scales the interface to the screen; the items keep their local size and place.
        NGUI_manager.UIScaleRoot.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        string list = OpenEventList();

        // The list comes from the server, as the logged getCopy request shows.
        Assert.Contains("GET /pvz/index.php/amf/api?m=active&a=getCopy&", ServerLog.ToString());
        Transform items = Window<ActivityDungeonsChooseWindow>("ActivityFubenDungeonsChoose").ItemParent;
        // The children are named 10, 90 and 11 in this order. Item 10 later loads event 1's
        // chapters and item 11 event 2's levels.
        Assert.Equal(new[] { "10", "90", "11" }, new[] { items.GetChild(0).name, items.GetChild(1).name, items.GetChild(2).name });
        foreach (Transform item in items)
        {
            Assert.Equal(Vector3.one, item.localScale);
            Assert.Equal(new Vector3(0, 0, -30), item.localPosition);
        }
        Assert.Contains("ActiveName label=\"Night Raid\"", list);
        Assert.Contains("ActiveDiscribe label=\"Timed gates\"", list);
        Assert.Contains("ActiveChallengeLeftTimes label=\"5\"", list);
        Assert.Contains("ActiveItemBg sprite=act2", list);
        Assert.Contains("ActiveLeftTimeValue label=\"2:0:0\"", list);
        Assert.Contains("ActiveLeftTimeValue label=\"1:0:0\"", list);
    }

    [Fact]
    public void ChapterShowsItsLevelsOpensTheFightAndBuysAttempts()
    {
        OpenEventList();
        Reply("amf/active.getCopyAllChapters", Chapters);
        Reply("amf/active.getAllLevels", Levels);
        Reply("amf/active.addCount", "2");

        // Item 10 asks for event 1's chapters and the chooser window is destroyed. ChallengeTimes
        // shows count 4. Dusk's "Level 30" is red because it is above grade 25. The activity time
        // is built from the time block's st and et.
        string chapter = Run("click ActivityFubenDungeonsChoose/ItemParent/10", "wait 1", "show WindowActivityDungeonsChapter");
        Assert.Contains("m=active&par[]=1&a=getCopyAllChapters", ServerLog.ToString());
        Assert.Null(Window<ActivityDungeonsChooseWindow>("ActivityFubenDungeonsChoose"));
        Assert.Contains("ChallengeTimes label=\"4\"", chapter);
        Assert.Contains("ChapterName label=\"Dawn\"", chapter);
        Assert.Contains("Level label=\"[ff0000]Level 30[-]\"", chapter);
        Assert.Contains("ActivityTime label=\"1/1 0:0:0-1/8 0:0:0\"", chapter);

        // Picking Dusk sends nothing, since the server log is unchanged, and a banner refuses it.
        string before = ServerLog.ToString();
        string refused = Run("click WindowActivityDungeonsChapter/ChapterPanel/containPanel/chapter2", "wait 0.5", "show");
        Assert.Equal(before, ServerLog.ToString());
        Assert.Contains("YellowBanner label=\"Your level is too low for this chapter.\"", refused);

        // Dawn loads its levels with event 1 and chapter 1. The first row shows lcc 2 as today's
        // attempts.
        string levels = Run("click WindowActivityDungeonsChapter/ChapterPanel/containPanel/chapter1", "wait 0.5",
            "show WindowActivityDungeonsChapter/LevelsPanel/ItemRoot/levels0");
        Assert.Contains("m=active&a=getAllLevels&par[]=1&par[]=1&", ServerLog.ToString());
        Assert.Contains("LevelName label=\"First Step\"", levels);
        Assert.Contains("AttackTimes label=\"Attempts today: 2\"", levels);
        Assert.Contains("ChapterButton2 [button off]", levels);
        Assert.DoesNotContain("ChapterButton4", levels);

        // Starting First Step opens plant choice in activity-dungeon mode with gate 11. It gets
        // monster 501 at grade 3, taken from gd, and reward tool 16.
        Run("click WindowActivityDungeonsChapter/LevelsPanel/ItemRoot/levels0/ChapterButton1", "wait 0.5");
        PVZ_windowPlantChoose choose = Window<PVZ_windowPlantChoose>("PVZ_plantChoose");
        Assert.True(choose.inActivityDungeon);
        Assert.Equal("11", PVZ_windowPlantChoose.CurrentAcitivityDungeonGateId);
        Assert.Equal(new[] { 501 }, choose.caveInfo.orgList.ConvertAll(o => o.Get_id()));
        Assert.Equal(3, choose.caveInfo.orgList[0].Get_Grade());
        Assert.Equal(new[] { 16 }, choose.caveInfo.award_tool.ConvertAll(t => t.Get_id()));

        // After one Add_count the dialog asks 40 diamonds for 2 attempts, 20 each. Confirming
        // sends addCount with event 1 and 2, and ChallengeTimes goes from 4 to 6.
        string dialog = Run("click WindowActivityDungeonsChapter/AddAttackTime", "wait 0.5",
            "click PVZ_Window_msgItemOption/Add_count", "show PVZ_Window_msgItemOption");
        Assert.True(dialog.Contains("messageboxlabel label=\"Spend 40 diamonds for 2 more attempts?\""), dialog);
        Run("click PVZ_Window_msgItemOption/Button_sure", "wait 0.5");
        Assert.Contains("m=active&a=addCount&par[]=1&par[]=2&", ServerLog.ToString());
        Assert.Contains("ChallengeTimes label=\"6\"", Run("show WindowActivityDungeonsChapter"));

        // The help tips show while the button is held and are gone once it is released.
        Run("press WindowActivityDungeonsChapter/HelpButton", "wait 0.5");
        Assert.Contains("TipsLabel label=\"Beat the levels\nWin\"", Run("show ActivityDungeonsChapterHelpTips"));
        Run("release WindowActivityDungeonsChapter/HelpButton", "wait 0.5");
        Assert.DoesNotContain("TipsLabel", Run("show"));

        // The return button brings back the chapter panel with Dawn listed.
        string back = Run("click WindowActivityDungeonsChapter/ButtonReturnChapterChooseWindow", "wait 0.5", "show WindowActivityDungeonsChapter/ChapterPanel");
        Assert.Contains("ChapterName label=\"Dawn\"", back);
    }

    [Fact]
    public void TimedGateCountsItsCooldownAndRefusesASpentLevel()
    {
        OpenEventList();
        Reply("amf/active.getAllLevels", Levels);

        // Item 11 loads event 2's levels straight into the gate window, with no chapter list. A
        // cd_time of 3725 s is 1:02:05; the check stops at "01:02:0" so that a few seconds of
        // countdown still match.
        string gate = Run("click ActivityFubenDungeonsChoose/ItemParent/11", "wait 0.5", "show WindowActivityDungeonsGate/LevelsPanel");
        Assert.Contains("m=active&par[]=2&par[]=1&a=getAllLevels", ServerLog.ToString());
        Assert.Contains("LevelName label=\"First Step\"", gate);
        Assert.Contains("CdTimeLabel label=\"01:02:0", gate);
        Assert.DoesNotContain("ChapterButton4", gate);

        // ChapterButton3 is refused with a "no attempts" banner and opens no plant choice.
        // ChapterButton1 on First Step opens plant choice in activity-dungeon mode.
        Run("click WindowActivityDungeonsGate/LevelsPanel/ChapterButton3", "wait 0.1");
        Assert.Contains("YellowBanner label=\"No attempts left for this level.\"", Run("show"));
        Assert.Null(Window<PVZ_windowPlantChoose>("PVZ_plantChoose"));
        Run("click WindowActivityDungeonsGate/LevelsPanel/ChapterButton1", "wait 0.5");
        Assert.True(Window<PVZ_windowPlantChoose>("PVZ_plantChoose").inActivityDungeon);
    }

    [Fact]
    public void RefusedOrBrokenRepliesOpenNoEventWindow()
    {
        OpenEventList();
        // A response of 0 shows its data in the line-error box and opens no chapter window.
        Reply("amf/active.getCopyAllChapters", "<reply><response>0</response><data>Event closed</data></reply>");
        Run("click ActivityFubenDungeonsChoose/ItemParent/10", "wait 0.5");
        Assert.Contains("errorLabel label=\"Event closed\"", Run("show PVZ_messagebox_lineError"));
        Assert.Null(Window<WindowActivityDungeonsChapter>("WindowActivityDungeonsChapter"));

        // A cut-off JSON reply also opens no chapter window.
        Reply("amf/active.getCopyAllChapters", "{\"chapters\":");
        Run("click ActivityFubenDungeonsChoose/ItemParent/10", "wait 0.5");
        Assert.Null(Window<WindowActivityDungeonsChapter>("WindowActivityDungeonsChapter"));

        Run("click ActivityFubenDungeonsChoose/ItemParent/11", "wait 0.5");
        Assert.Contains("GET /pvz/index.php/amf/api?m=active&par[]=2&par[]=1&a=getAllLevels&pvz_ios_cookie= -> amf/active.getAllLevels 404", ServerLog.ToString());
        Assert.Null(Window<WindowActivityDungeonsGate>("WindowActivityDungeonsGate"));
    }
}

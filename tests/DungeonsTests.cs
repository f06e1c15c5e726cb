// dungeons: the dungeon chooser, the stone dungeons (map, levels, caves, tips, ranks, rewards), buying
// challenge times, the hunting grounds and their caves, run from the player against the server stand-in.
using UnityEngine;
using Xunit;

public class DungeonsTests : GameTest
{
    /// <summary>
    /// The same monster is used for every star list of the caves below.
    /// </summary>
    private const string Monster = "{\"id\":\"51\",\"pi\":\"2001\",\"ak\":\"100\",\"mi\":\"5\",\"hp\":\"900\",\"gd\":\"20\",\"ps\":\"5\",\"sp\":\"1\",\"boss\":\"0\",\"size\":\"1.5\",\"quality_name\":\"Good\"}";
    /// <summary>
    /// In these tests item 3001 shows as "Red stone" and 3002 as "Blue stone"; the poss entries
    /// give the cave tip lines "Blue stonex1" and "Red stonex2 (normal)".
    /// </summary>
    private const string Rewards = "{\"must\":[{\"id\":\"3001\",\"num\":\"1\"}],\"poss\":[{\"id\":\"3002\",\"num\":\"1\"},{\"id\":\"3001\",\"num\":\"2\"}],\"through\":[{\"id\":\"3001\",\"num\":\"2\"}]}";

    /// <summary>The player's data again from the user reply, and the warehouse's items.</summary>
    private void Profile(string user, string tools)
    {
        Run("wait 0.3");
        // Id 7 matches the userId of the player's own caves in OpenCaves; the given fields are
        // appended after the nickname, so they must not start with a comma.
        Reply("pvz/index.php/default/user", "{\"Id\":7,\"NickName\":\"Ann\"," + user + "}");
        // CreatePlayer rebuilds the player from the user reply above, and the wait lets that
        // request finish before the warehouse is set.
        PVZ_playerProfile_ctrl.CreatePlayer(null);
        Run("wait 0.3");
        pvz_wareHouseManager.updateWareHouse("<warehouse organism_grid=\"10\"><tools>" + tools + "</tools><organisms/></warehouse>");
    }

    private void ChooserReplies(string isOpen)
    {
        Reply("amf/active.getState", "2");
        // is_open decides whether the world button is enabled: "1" enables it, and "0" turns it
        // off with sprite 11.
        Reply("amf/fuben.showFubenInfo", "{\"fuben_state\":{\"is_open\":\"" + isOpen + "\",\"_lcc\":\"5\"}}");
    }

    private void StoneReplies(string buyMax)
    {
        // Chapter 7 is active with 3 of 18 stars and drops "Red stone". Chapter 8 has actived 3, a
        // condition and no stones, so its label stays hidden and clicking it fetches no caves.
        Reply("amf/stone.getChapInfo", "{\"buy_max_count\":\"" + buyMax + "\",\"cha_count\":\"5\",\"next_time\":\"0\",\"chap_info\":["
            + "{\"id\":\"7\",\"name\":\"Ice island\",\"desc\":\"Cold.\",\"actived\":\"1\",\"star\":\"3\",\"total_star\":\"18\",\"condition\":[],\"stone\":[\"Red stone\"]},"
            + "{\"id\":\"8\",\"name\":\"Volcano\",\"desc\":\"Hot.\",\"actived\":\"3\",\"star\":\"0\",\"total_star\":\"18\",\"condition\":[\"Level 30\"],\"stone\":[]}]}");
        // Cave 71 has 2 stars, shown as two "xing" sprites and one "1". Cave 72 has actived 2 and
        // through_reward 1, and clicking it pays the through reward instead of opening a fight.
        // Two caves leave the third slot hidden.
        Reply("amf/stone.getCaveInfo", "{\"has_star\":\"3\",\"tol_star\":\"18\",\"cha_count\":\"5\",\"caves\":["
            + "{\"id\":\"71\",\"name\":\"Cave one\",\"img_id\":\"1\",\"actived\":\"1\",\"star\":\"2\",\"boss\":\"0\",\"through_reward\":\"2\",\"monsters\":{\"star_1\":[" + Monster + "],\"star_2\":[" + Monster + "],\"star_3\":[]},\"reward\":" + Rewards + "},"
            + "{\"id\":\"72\",\"name\":\"Cave two\",\"img_id\":\"2\",\"actived\":\"2\",\"star\":\"0\",\"boss\":\"1\",\"through_reward\":\"1\",\"monsters\":{\"star_1\":[" + Monster + "],\"star_2\":[],\"star_3\":[]},\"reward\":" + Rewards + "}]}");
    }

    /// <summary>The main screen and title, then the main screen's dungeon button.</summary>
    private void OpenChooser()
    {
        Run("open PVZ_windowMain", "open PVZ_title", "wait 0.5", "click PVZ_windowMain/PVZ_button_Dungeons", "wait 1");
    }

    private void OpenStoneMap(string buyMax)
    {
        // Grade 25 is above the level 20 the stone dungeons need; the three of item 1001 are the
        // Challenge books spent later.
        Profile("\"grade\":25,\"Money\":5000", "<item id=\"1001\" amount=\"3\"/>");
        ChooserReplies("1");
        StoneReplies(buyMax);
        OpenChooser();
        Run("click WindowDungeonsChoose/ButtonStone", "wait 1");
    }

    [Fact]
    public void ChooserShowsTheServersStatesAndOpensTheWorldMap()
    {
        Profile("\"grade\":25", "");
        ChooserReplies("1");
        Reply("amf/active.getCopy", "{\"datas\":[]}");
        Reply("amf/fuben.display", "{\"_lcc\":\"3\",\"_caves\":[],\"_open_scenes\":[]}");
        OpenChooser();

        string shown = Run("show WindowDungeonsChoose");
        // Carriage returns are stripped so the \n-joined expected child list matches.
        Assert.Contains("ButtonStone [button]\n    BackGround1\n    BackGround2\n    Des sprite=10\n    ChallengeTime label=\"5\"", shown.Replace("\r", ""));
        Assert.Contains("ButtonJuQing [button off]\n    BackGround1\n    BackGround2\n    Des sprite=11", shown.Replace("\r", ""));
        Assert.Equal("12", Window<WindowDungeonsChoose>("WindowDungeonsChoose").HuoDong.Des.spriteName);

        // With the empty event list from getCopy, the event button only shows the ended banner.
        Assert.Contains("YellowBanner label=\"The event dungeons have ended.\"", Run("click WindowDungeonsChoose/ButtonHuoDong", "wait 0.5", "show"));
        Run("click WindowDungeonsChoose/ButtonWorld", "wait 1");
        // The world map takes _lcc 3 from the display reply.
        Assert.Equal("3", Window<PVZ_window_dungeons>("PVZ_window_dungeons").mapMSG._lcc);
        Assert.False(Window<WindowDungeonsChoose>("WindowDungeonsChoose").gameObject.activeSelf);
    }

    [Fact]
    public void LowGradeStoneAndClosedWorldRefuse()
    {
        // No profile is loaded here, so the player is below the level 20 the banner names.
        ChooserReplies("1");
        StoneReplies("2");
        Reply("amf/fuben.display", "{\"_lcc\":\"3\"}");
        OpenChooser();
        Assert.Contains("YellowBanner label=\"The stone dungeons open at level 20.\"", Run("click WindowDungeonsChoose/ButtonStone", "wait 1", "show"));
        Assert.Null(Window<WindowStoneDungeons>("WindowStoneDungeons"));
        // The refusal happens before any request, so the server log has no chapter fetch.
        Assert.DoesNotContain("a=getChapInfo", ServerLog.ToString());

        // The reply turns is_open to "0" before the chooser reopens, so the world button can no
        // longer be clicked.
        ChooserReplies("0");
        Run("click PVZ_windowMain/PVZ_button_Dungeons", "wait 1");
        Assert.Contains("nothing to click at", Run("click WindowDungeonsChoose/ButtonWorld", "wait 1"));
        Assert.Equal("11", Window<WindowDungeonsChoose>("WindowDungeonsChoose").World.Des.spriteName);
        Assert.Null(Window<PVZ_window_dungeons>("PVZ_window_dungeons"));
    }

    [Fact]
    public void StoneMapLevelsCavesAndReturn()
    {
        // Cave 72's through reward: 2 of item 3001, shown as "Red stone x2".
        Reply("amf/stone.getCaveThrougInfo", "[{\"id\":\"3001\",\"num\":\"2\"}]");
        OpenStoneMap("2");
        Assert.Contains("label label=\"3/18\"", Run("show WindowStoneDungeons/ButtonBinDao"));
        // Chapter 8's label stays hidden because its stone list is empty.
        Assert.False(Window<WindowStoneDungeons>("WindowStoneDungeons").MoRiHuoShan.label.gameObject.activeSelf);
        Run("click WindowStoneDungeons/ButtonMoRiHuoShan", "wait 1");
        Assert.DoesNotContain("a=getCaveInfo", ServerLog.ToString());

        Run("click WindowStoneDungeons/ButtonBinDao", "wait 1");
        WindowStoneDungeonsLevelChoose level = Window<WindowStoneDungeonsLevelChoose>("WindowStoneDungeonsLevelChoose");
        Assert.Equal("3/18", level.LeiJiXingShuLabel.text);
        Assert.Equal("bindao", level.TitleLabel.spriteName);
        Assert.Equal(new[] { "xing", "xing", "1" }, System.Array.ConvertAll(level.stoneDungeonsCaves[0].xings, x => x.spriteName));
        Assert.False(level.stoneDungeonsCaves[2].gameObject.activeSelf);

        Run("click WindowStoneDungeonsLevelChoose/stoneDungeonsCaves1", "wait 1");
        Assert.Contains("label=\"Red stone x2\"", Run("show PVZ_windowbattleAward"));
        // Once the through reward is paid, the first-through effect is removed from that cave's
        // button.
        Assert.Null(level.transform.Find("stoneDungeonsCaves1/ButtonEachCaveFirstThroughEffect"));

        Run("click WindowStoneDungeonsLevelChoose/stoneDungeonsCaves0", "wait 0.5");
        PVZ_windowPlantChoose plants = Window<PVZ_windowPlantChoose>("PVZ_plantChoose");
        Assert.True(plants.inStoneDungeons);
        Assert.Equal("Stone guard", plants.caveInfo.orgListEasy[0].Get_name());
        Assert.Single(plants.caveInfo.orgList);
        // Clicking cave 71 records it as the current level and opens the plant chooser with its
        // monsters.
        Assert.Equal("71", StoneDungeonsManager.CurrentLevelID);

        // Return destroys the level window and shows the stone map again, and the map's return
        // shows the chooser in turn.
        Run("click WindowStoneDungeonsLevelChoose/ButtonReturn", "wait 1");
        Assert.Null(Window<WindowStoneDungeonsLevelChoose>("WindowStoneDungeonsLevelChoose"));
        Assert.True(Window<WindowStoneDungeons>("WindowStoneDungeons").gameObject.activeSelf);
        Run("click WindowStoneDungeons/ButtonReturn", "wait 1");
        Assert.Null(Window<WindowStoneDungeons>("WindowStoneDungeons"));
        Assert.True(Window<WindowDungeonsChoose>("WindowDungeonsChoose").gameObject.activeSelf);
    }

    [Fact]
    public void HeldChapterAndCaveShowTipsAndRankAndRewardWindowsFill()
    {
        Reply("amf/stone.getRankByCid", "{\"ranks\":[{\"nickname\":\"Bo\",\"face\":\"f/1.png\",\"order\":\"1\",\"star\":\"18\",\"vip_grade\":\"0\",\"vip_etime\":\"0\"}]}");
        // The key "cuurent" is kept as the client reads it. The first box has is_rewarded 1 and
        // shows no arrow; the second has 3, is not marked as got, and shows an arrow.
        Reply("amf/stone.getRewardInfo", "{\"star\":\"3\",\"info\":[{\"cuurent\":\"3\",\"is_rewarded\":\"1\",\"tools\":[]},{\"cuurent\":\"6\",\"is_rewarded\":\"3\",\"tools\":[{\"id\":\"3002\",\"num\":\"2\"}]}]}");
        OpenStoneMap("2");
        // The tip is captured while the button is held, and the release and wait close it.
        string tip = Run("press WindowStoneDungeons/ButtonBinDao", "wait 0.3", "show WindowStoneDungeonsTip", "release WindowStoneDungeons/ButtonBinDao", "wait 0.5");
        Assert.Contains("DiaoLuo label=\"Drops:\n[46EA0C]    Red stone", tip.Replace("\r", ""));

        Run("click WindowStoneDungeons/ButtonBinDao", "wait 1");
        tip = Run("press WindowStoneDungeonsLevelChoose/stoneDungeonsCaves0", "wait 0.3", "show WindowStoneDungeonsCaveTips");
        Assert.Contains("[46EA0C]      Blue stonex1\n[46EA0C]      Red stonex2 (normal)", tip.Replace("\r", ""));

        Run("click WindowStoneDungeonsLevelChoose/ButtonXingRank", "wait 0.5", "click WindowStoneDungeonsLevelChoose/ButtonXingReward", "wait 0.5");
        WindowStoneDungeonsXingRank rank = Window<WindowStoneDungeonsXingRank>("WindowStoneDungeonsXingRank");
        Assert.Equal("Bo", rank.rankItems[0].NameLabel.text);
        Assert.False(rank.rankItems[1].gameObject.activeSelf);
        WindowStoneDungeonsXingReward reward = Window<WindowStoneDungeonsXingReward>("WindowStoneDungeonsXingReward");
        Assert.False(reward.rewardBoxes[0].Arrow.gameObject.activeSelf);
        Assert.False(reward.rewardBoxes[1].GetedSprite.gameObject.activeSelf);
        Assert.True(reward.rewardBoxes[1].Arrow.gameObject.activeSelf);
        Assert.Equal("Blue stone", reward.rewardTools[0].Name.text);
    }

    [Fact]
    public void RefusedChapterReplyShowsTheErrorAndNoMap()
    {
        Profile("\"grade\":25", "");
        ChooserReplies("1");
        OpenChooser();
        // The refusal is set only after the chooser is open, so it is the stone button's request
        // that fails.
        Reply("amf/stone.getChapInfo", "<reply><response>0</response><data>Closed today</data></reply>");
        Run("click WindowDungeonsChoose/ButtonStone", "wait 1");
        Assert.Equal("Closed today", Window<PVZ_messagebox_errorLine>("PVZ_messagebox_lineError").errorLabel.text);
        Assert.Null(Window<WindowStoneDungeons>("WindowStoneDungeons"));
    }

    [Fact]
    public void ChallengeTimesAreBoughtWithGoldOrBooks()
    {
        // cha_count 7 sets the challenge label, and cus_money 20 is taken from the 5000 gold (5000
        // - 20 = 4980).
        Reply("amf/stone.addCountByMoney", "{\"cha_count\":\"7\",\"can_buy_count\":\"1\",\"buy_count\":\"2\",\"cus_money\":\"20\"}");
        // An effect of 2 adds two challenges to the label (7 + 2 = 9); the books used bring item
        // 1001 from 3 to 1.
        Reply("amf/tool.useOf", "{\"effect\":\"2\"}");
        OpenStoneMap("2");
        Run("click WindowStoneDungeons/ButtonAdd", "wait 0.5", "click PVZ_Window_msgItemOption/Add_count");
        string shown = Run("click PVZ_Window_msgItemOption/Button_sure", "wait 1", "show");
        Assert.Contains("YellowBanner label=\"Spent 20 gold on 2 challenges.\"", shown);
        Assert.Equal("7", Window<WindowStoneDungeons>("WindowStoneDungeons").TiaoZhanCountLabel.text);
        Assert.Equal(4980, game_manager.Player.Money);

        Run("wait 2.5", "click WindowStoneDungeons/ButtonAddUseBook", "wait 0.5");
        Assert.Equal("Challenge book", Window<PVZ_Window_msgItemOption>("PVZ_Window_msgItemOption").nameLabel.text);
        Assert.Contains("YellowBanner label=\"Used 2 books: 2 more challenges.\"", Run("click PVZ_Window_msgItemOption/Button_sure", "wait 1", "show"));
        Assert.Equal(1, pvz_wareHouseManager.getToolByIDfromToolWareHouseList(1001).Get_amount());
        Assert.Equal("9", Window<WindowStoneDungeons>("WindowStoneDungeons").TiaoZhanCountLabel.text);

        // The same buy replies apply in the level window: gold sets the count to 7 and books add
        // 2, so the label ends at 9 again.
        Run("click WindowStoneDungeons/ButtonBinDao", "wait 1", "click WindowStoneDungeonsLevelChoose/ButtonAdd", "wait 0.5", "click PVZ_Window_msgItemOption/Button_sure", "wait 1");
        Run("click WindowStoneDungeonsLevelChoose/ButtonAddUseBook", "wait 0.5", "click PVZ_Window_msgItemOption/Button_sure", "wait 1");
        Assert.Equal("9", Window<WindowStoneDungeonsLevelChoose>("WindowStoneDungeonsLevelChoose").TiaoZhanCountLabel.text);
    }

    [Fact]
    public void NoBuysLeftShowsTheBannerAndNoDialog()
    {
        // With buyMax 0 and no books in the warehouse, the book button gives only the banner and
        // no dialog.
        OpenStoneMap("0");
        pvz_wareHouseManager.updateWareHouse("<warehouse><tools/></warehouse>");
        Assert.Contains("YellowBanner label=\"No more challenges can be bought today.\"", Run("click WindowStoneDungeons/ButtonAddUseBook", "wait 0.5", "show"));
        Assert.Null(Window<PVZ_Window_msgItemOption>("PVZ_Window_msgItemOption"));
    }

    private void OpenCaves(string user)
    {
        Profile(user, "<item id=\"6\" amount=\"2\"/><item id=\"18\" amount=\"4\"/>");
        // Caves 13 to 15 belong to user 7, the player: 13 opens a fight, 14 is locked for 5400 s
        // (1 h 30 min), and 15 costs 3000 gold to open. Caves 16 and 30 belong to user 9; cave 16
        // refuses with the owner error.
        Reply("pvz/index.php/cave/index/id/7/type/private", "["
            + "{\"id\":\"13\",\"userId\":\"7\",\"type\":\"1\",\"holeName\":\"Mossy cave\",\"masterTime\":\"0\",\"openLevel\":\"5\",\"openMoney\":\"0\",\"playMoney\":\"10\"},"
            + "{\"id\":\"14\",\"userId\":\"7\",\"type\":\"2\",\"holeName\":\"Dark cave\",\"masterTime\":\"5400\",\"openLevel\":\"10\",\"openMoney\":\"0\",\"playMoney\":\"20\"},"
            + "{\"id\":\"15\",\"userId\":\"7\",\"type\":\"0\",\"holeName\":\"Deep cave\",\"masterTime\":\"0\",\"openLevel\":\"20\",\"openMoney\":\"3000\",\"playMoney\":\"30\"},"
            + "{\"id\":\"16\",\"userId\":\"9\",\"type\":\"0\",\"holeName\":\"Far cave\",\"masterTime\":\"0\",\"openLevel\":\"20\",\"openMoney\":\"3000\",\"playMoney\":\"30\"},"
            + "{\"id\":\"30\",\"userId\":\"9\",\"type\":\"1\",\"holeName\":\"Friend cave\",\"masterTime\":\"0\",\"openLevel\":\"5\",\"openMoney\":\"0\",\"playMoney\":\"10\"}]");
        // Button_A1 requests the private cave list, so the cave window opens with the type
        // "private".
        Run("open PVZ_windowMain", "open PVZ_title", "open PVZ_WindowHuntingGrounds", "wait 0.5", "click PVZ_WindowHuntingGrounds/Button_A1", "wait 1");
    }

    /// <summary>
    /// Returns the dialog text and then cancels the dialog, so the next click can open a fresh one.
    /// </summary>
    private string Dialog()
    {
        string text = Window<PVZ_Window_msgItemOption>("PVZ_Window_msgItemOption").messageboxlabel.text;
        Run("click PVZ_Window_msgItemOption/Button_cancel", "wait 0.5");
        return text;
    }

    [Fact]
    public void CaveClicksFightOpenOrUseBooks()
    {
        OpenCaves("\"grade\":25,\"Money\":5000,\"nowHunts\":3,\"maxOpenCaveID\":40");
        Assert.Equal("private", Window<PVZ_windowCaveChoose>("PVZ_windowCaveChoose").Cavetype);

        Run("click PVZ_windowCaveChoose/PVZ_caveButton14", "wait 0.5");
        // 5400 s of masterTime gives "1 h 30 min left", and the dialog offers two speed-up items
        // from the warehouse.
        Assert.Equal("1 h 30 min left. Use 2 speed-up items to open it now?", Dialog());
        Run("click PVZ_windowCaveChoose/PVZ_caveButton15", "wait 0.5");
        Assert.Equal("Open this cave for 3000 gold?", Dialog());
        Run("click PVZ_windowCaveChoose/buyBook6", "wait 0.5");
        Assert.Equal("Use 1 Hunting book?", Dialog());
        Run("click PVZ_windowCaveChoose/PVZ_caveButton16", "wait 0.5");
        Assert.Equal("Only the owner can open this cave.", Window<PVZ_messagebox_errorLine>("PVZ_messagebox_lineError").errorLabel.text);

        Run("click PVZ_windowCaveChoose/PVZ_caveButton13", "wait 0.5");
        PVZ_windowPlantChoose plants = Window<PVZ_windowPlantChoose>("PVZ_plantChoose");
        Assert.True(plants.inCave);
        Assert.Equal(13, plants.caveInfo.getId());
        // The battle manager records the private cave type for the fight that follows.
        Assert.Equal("private", PVZ_battlemanager.lastCaveType);
        Run("press PVZ_plantChoose/showCaveTipsButton", "wait 0.3");
        PVZ_window_cave_info_tips tips = Window<PVZ_window_cave_info_tips>("PVZ_window_cave_info_tips");
        Assert.Equal("Mossy cave", tips.holeName.text);
        Assert.Equal("lv5 - lv14", tips.levelLimit.text);
        Assert.Equal("Cost: 10", tips.challengeCost.text);
    }

    [Fact]
    public void CaveRulesRefuseWithoutHuntsBeyondTheOpenCavesOrBelowTheLevel()
    {
        // Clears the static challenge-time info before the player is loaded, so the no-hunts click
        // below finds nothing left to buy.
        AddChallengeTimeManager.addChallengeTimeInfo = null;
        OpenCaves("\"grade\":12,\"Money\":5000,\"nowHunts\":3,\"maxOpenCaveID\":20");
        // Cave 30 lies beyond maxOpenCaveID 20, so it is refused with the open-earlier-caves
        // error.
        Run("click PVZ_windowCaveChoose/PVZ_caveButton30", "wait 0.5");
        Assert.Equal("Open the caves before this one first.", Window<PVZ_messagebox_errorLine>("PVZ_messagebox_lineError").errorLabel.text);
        // At grade 12, cave 15 (openLevel 20) gives only the level banner.
        Assert.Contains("YellowBanner label=\"This cave opens at level 20.\"", Run("click PVZ_windowCaveChoose/PVZ_caveButton15", "wait 0.3", "show"));

        // With no hunts left, the fight click shows the no-buys banner and opens no plant chooser.
        game_manager.Player.nowHunts = 0;
        Assert.Contains("YellowBanner label=\"No more challenges can be bought today.\"", Run("wait 2.5", "click PVZ_windowCaveChoose/PVZ_caveButton13", "wait 0.3", "show"));
        Assert.Null(Window<PVZ_windowPlantChoose>("PVZ_plantChoose"));
    }

    [Fact]
    public void HuntingGroundsAskForTheirCavesFromTheirLevels()
    {
        Reply("pvz/index.php/cave/index/id/7/type/public", "[]");
        Reply("pvz/index.php/cave/index/id/7/type/private_2", "[]");
        Profile("\"grade\":5", "");
        Run("open PVZ_windowMain", "open PVZ_title", "open PVZ_WindowHuntingGrounds", "wait 0.5");
        Run("click PVZ_WindowHuntingGrounds/Button_A3", "wait 0.5");
        // At grade 5 the third ground (level 8) is refused before any cave request is made.
        Assert.Equal("This opens at level 8.", Window<PVZ_messagebox_errorLine>("PVZ_messagebox_lineError").errorLabel.text);
        Assert.DoesNotContain("/type/", ServerLog.ToString());

        Run("click PVZ_WindowHuntingGrounds/Button_A2", "wait 1");
        Assert.Equal("public", Window<PVZ_windowCaveChoose>("PVZ_windowCaveChoose").Cavetype);
        // After the second ground opens, the grounds window has no noticeArrow.
        Assert.Null(Window<PVZ_WindowHuntingGrounds>("PVZ_WindowHuntingGrounds").noticeArrow);

        // Grade 2 is below the level 3 the first ground needs, so no private list is requested.
        game_manager.Player.grade = 2;
        Run("click PVZ_WindowHuntingGrounds/Button_A1", "wait 1");
        Assert.Equal("This opens at level 3.", Window<PVZ_messagebox_errorLine>("PVZ_messagebox_lineError").errorLabel.text);
        Assert.DoesNotContain("/type/private", ServerLog.ToString());
    }

    [Fact]
    public void StoneGuideFromARefusedTalentLeadsToTheStoneMap()
    {
        string tals = "";
        // Nine talents at level 0 fill the tals list of the plant in the warehouse reply.
        for (int i = 1; i <= 9; i++) tals += "<tal id=\"talent_" + i + "\" level=\"0\"/>";
        Reply("pvz/index.php/Warehouse/index", "<root><warehouse organism_grid=\"20\"><tools/><organisms><item id=\"11\" pid=\"201\" gr=\"30\" hp=\"500\" hm=\"500\" fight=\"100\" qu=\"Fine\">"
            + "<tal_add hp=\"0\" miss=\"0\" attack=\"0\" precision=\"0\" speed=\"0\"/><soul_add hp=\"0\" miss=\"0\" attack=\"0\" precision=\"0\" speed=\"0\"/>"
            + "<tals>" + tals + "</tals><soul>0</soul></item></organisms></warehouse></root>");
        // The refused talent upgrade is what opens the stone guide naming the missing gem.
        Reply("amf/apiorganism.upgradeTalent", "<root><response>0</response><data>Not enough gems.</data></root>");
        StoneReplies("2");
        Run("wait 0.5", "open PVZ_window_plantGenius", "wait 0.5", "click PVZ_window_plantGenius/Button menggong +", "wait 0.5");
        Assert.Equal("You need Red gem 1. Ways to get it:", Window<WindowGetStoneGuide>("WindowGetStoneGuide").Des.text);

        Run("click WindowGetStoneGuide/ButtonBaoShiFuBen", "wait 1");
        // The guide button fetches the chapters and opens the stone map at 3/18, hiding the guide.
        Assert.Contains("m=stone&a=getChapInfo", ServerLog.ToString());
        Assert.Equal("3/18", Window<WindowStoneDungeons>("WindowStoneDungeons").BinDao.label.text);
        Assert.False(Window<WindowGetStoneGuide>("WindowGetStoneGuide").gameObject.activeSelf);
    }
}

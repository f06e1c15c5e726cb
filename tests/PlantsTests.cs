// plants: the plant result windows (strengthen, evolve, level-up, soul), the blood pool and its
// potions, the garden's plant cards, the battle title and the skill forms, run through the player
// against the server stand-in; the calls the missing battle and compound code would make are the
// tests' own.
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PlantsTests : GameTest
{
    private const string Warehouse = "<warehouse organism_grid=\"20\"><tools><item id=\"9002\" amount=\"3\"/></tools><organisms>"
        + "<item id=\"11\" pid=\"301\" gr=\"8\" hp=\"900\" hm=\"1200\" at=\"300\" pr=\"50\" mi=\"40\" sp=\"20\" qu=\"Good\" im=\"15\"/>"
        + "<item id=\"12\" pid=\"302\" gr=\"5\" hp=\"500\" hm=\"500\" at=\"100\" pr=\"20\" mi=\"10\" sp=\"15\" qu=\"Common\" im=\"10\"/>"
        + "</organisms></warehouse>";
    private const string Pool = "{\"pool_hp_max\":\"1000\",\"hp_pool\":\"500\",\"tool_small_value\":\"50\",\"tool_medium_value\":\"200\",\"tool_big_value\":\"500\"}";
    private const string Cards = "PVZ_window_gardenChoosePlantpanle/root/card0";

    /// <summary>
    /// Every test starts with this warehouse loaded. The reply is registered before the half-second
    /// wait so the game's first warehouse request receives it, and the level-up test counts that
    /// request as the first of two.
    /// </summary>
    public PlantsTests()
    {
        // Only the organisms and tool 9002 are given, so any other tool's stock reads as none when
        // the potion tests open the liquid window.
        Reply("pvz/index.php/Warehouse/index", Warehouse);
        Run("wait 0.5");
    }

    /// <summary>
    /// Counts how often the literal text occurs in everything the server has logged. Regex.Escape
    /// keeps the '[', ']', '.' and '?' in query fragments such as "par[]=9002" from being read as
    /// pattern syntax.
    /// </summary>
    private int Asked(string part)
    {
        return Regex.Matches(ServerLog.ToString(), Regex.Escape(part)).Count;
    }

    /// <summary>
    /// This is the first entry of the warehouse's organism list. With the reply above that is plant
    /// 11, shown as Thorn Bush, with HP maximum 1200, attack 300 and speed 20.
    /// </summary>
    private static PVZ_organisms_info Plant()
    {
        return pvz_wareHouseManager.getOrgList()[0];
    }

    [Fact]
    public void StrengthenShowsTheGrowthBeforeAndAfter()
    {
        // The strengthen result compares a snapshot of the plant with its current state, so the
        // test expects growth 15 before and 18 after.
        PVZ_organisms_info plant = Plant();
        // The snapshot is taken before Set_pullulation changes the growth, so the window has an
        // earlier value to set beside the new one.
        PVZ_compound_manager.SetOrginfoOld(plant);
        plant.Set_pullulation(18);
        Run("open PVZ_windowQianghua", "wait 0.5");
        PVZ_windowQianghua window = Window<PVZ_windowQianghua>("PVZ_windowQianghua");
        window.initPanel(plant, PVZ_Tool_manager.getToolInfoByID(17));

        string screen = Run("show PVZ_windowQianghua");
        // The description names the plant, so Thorn Bush here confirms that initPanel read plant
        // 11.
        Assert.Contains("textLabel_description label=\"The growth of Thorn Bush rose.\"", screen);
        Assert.Contains("grow_label1 label=\"15\"", screen);
        Assert.Contains("grow_label2 label=\"18\"", screen);
        // A growth result shows no quality rows, so pinzhi_labels must be absent from the window.
        Assert.DoesNotContain("pinzhi_labels", screen);
        Assert.Equal("15 > 18", window.PullNum.numLabel.text);
        // The HP maximum did not change, so both sides read 1200. Rows that did not change still
        // show the "old > new" form.
        Assert.Equal("1200 > 1200", window.HpNum.numLabel.text);
    }

    [Fact]
    public void SynthesisResultShowsTheOldValuesAndTheChosenRowsGain()
    {
        // hp_added is a static string on the synthesis tab. It is set before initPanel reads it
        // and put back to "0" right after, so the +20 does not carry over into other tests.
        PVZ_windowTagCompound_zhiwuhecheng.hp_added = "20";
        Run("open PVZ_windowTagCompound_zhiwuhecheng", "open PVZ_windowJinHua", "wait 0.5");
        PVZ_windowJinHua window = Window<PVZ_windowJinHua>("PVZ_windowJinHua");
        // With the synthesis tab as father window, the test expects the "was synthesized"
        // description and the HP gain suffix.
        window.SetFatherWindow(Window<NGUI_windowBase>("PVZ_windowTagCompound_zhiwuhecheng"));
        window.orginfo = Plant();
        window.initPanel(445);
        PVZ_windowTagCompound_zhiwuhecheng.hp_added = "0";

        Assert.Contains("textLabel_description label=\"Thorn Bush was synthesized.\"", Run("show PVZ_windowJinHua"));
        // The added HP appears as a separate " +20" after the new value rather than being added
        // into it, so both sides still read 1180.
        Assert.Equal("1180 > 1180 +20", window.HpNum.numLabel.text);
        Assert.Equal("300 > 300", window.AttackNum.numLabel.text);
        // The fourth row is labelled Speed, and its numbers come from the plant's sp of 20.
        Assert.Equal("Speed:  ", window.Pull.text);
        Assert.Equal("20 > 20", window.PullNum.numLabel.text);
    }

    [Fact]
    public void LevelUpShowsEachPlantOfTheRefreshedWarehouse()
    {
        // The refreshed warehouse differs only in plant 11's grade, which goes from 8 to 9. "Lv:9"
        // therefore proves that the level-up window draws from the second warehouse request, not
        // from the one made at startup.
        Reply("pvz/index.php/Warehouse/index", Warehouse.Replace("gr=\"8\"", "gr=\"9\""));
        // The battle data is static. It names both plants as assailants by id and is cleared after
        // use so no later test sees it.
        PVZ_battlemanager.jsonData = new PVZ_battleJsonClass();
        PVZ_battlemanager.jsonData.assailants.Add("11");
        PVZ_battlemanager.jsonData.assailants.Add("12");
        Run("open PVZ_windowLevelUp");
        Window<PVZ_windowLevelUp>("PVZ_windowLevelUp").initOrgInfo();
        string screen = Run("wait 0.5", "show PVZ_windowLevelUp/contentBase");
        PVZ_battlemanager.jsonData = null;

        // Two requests are expected: the one from the constructor and the refresh that initOrgInfo
        // triggers.
        Assert.Equal(2, Asked("/pvz/index.php/Warehouse/index"));
        // Carriage returns are removed so the expected "\n"-joined layout matches on any platform.
        Assert.Contains("plant0 [button]\n    nameLabel label=\"Thorn Bush\"\n    gradeLabel label=\"Lv:9\"", screen.Replace("\r", ""));
        Assert.Contains("plant1 [button]\n    nameLabel label=\"Twin Gourd\"\n    gradeLabel label=\"Lv:5\"", screen.Replace("\r", ""));
    }

    [Fact]
    public void BloodPoolShowsTheReserveAndSwitchesAutoHeal()
    {
        // With a restore state of "1", the window opens with auto heal on. The SetRestoreHpState
        // reply lets the switch go through.
        Reply("amf/hppool.init", Pool);
        Reply("amf/apiuser.GetRestoreHpState", "1");
        Reply("amf/apiuser.SetRestoreHpState", "1");
        Run("open PVZ_windowBloodPool", "wait 0.5");
        PVZ_windowBloodPool pool = Window<PVZ_windowBloodPool>("PVZ_windowBloodPool");
        // The reserve is 500 of a 1000 limit, and the test expects the half-full texture bp2.
        Assert.Equal("500 / 1000", pool.hpPoolAmount.text);
        Assert.Equal("bp2", pool.bloodPoolTex.mainTexture.name);
        Assert.Equal("Auto heal: on", pool.ButtonSwitchLabel.text);

        Run("click PVZ_windowBloodPool/ButtonSwitch", "wait 0.5");
        // Switching off from the "on" state sends par[]=0. The label then changes only after that
        // request succeeds.
        Assert.Equal(1, Asked("m=apiuser&a=SetRestoreHpState&par[]=0&"));
        Assert.Equal("Auto heal: off", pool.ButtonSwitchLabel.text);
    }

    [Fact]
    public void PotionsAreBoughtWhenNoneAreHeldAndUsedIntoThePool()
    {
        Reply("amf/hppool.init", Pool);
        // The shop sells item 9001 as merchandise 71 at price 20 and item 9003 as merchandise 73
        // at price 50. The warehouse holds neither, so both slots start at 0.
        Reply("amf/shop.getmerchandises", "[{\"id\":\"71\",\"p_id\":\"9001\",\"num\":\"99\",\"price\":\"20\"},{\"id\":\"73\",\"p_id\":\"9003\",\"num\":\"9\",\"price\":\"50\"}]");
        Reply("amf/shop.buy", "{\"status\":\"success\"}");
        // The incrhppool reply is the new reserve total, which the banner repeats as 700.
        Reply("amf/hppool.incrhppool", "700");
        Run("open PVZ_windowBloodPool", "wait 0.5", "click PVZ_windowBloodPool/Button_sure", "wait 0.5",
            "click PVZ_windowBloodLiquid/00", "wait 0.5");
        Assert.Contains("messageboxlabel label=\"You have none. Buy some?\"", Run("show PVZ_Window_msgItemOption"));
        // Confirming the offer opens a quantity dialog. One Add_count raises the quantity from 1
        // to 2, hence num=2 in the buy request.
        Run("click PVZ_Window_msgItemOption/Button_sure", "wait 0.5", "click PVZ_Window_msgItemOption/Add_count",
            "click PVZ_Window_msgItemOption/Button_sure", "wait 0.5");
        PVZ_windowBloodLiquid liquid = Window<PVZ_windowBloodLiquid>("PVZ_windowBloodLiquid");
        Assert.Equal(1, Asked("m=shop&a=buy&id=71&num=2&"));
        Assert.Contains("YellowBanner label=\"Bought 2 Small Potion.\"", Run("show"));
        Assert.Equal("2", liquid.tool_amounts[0].text);

        // Slot 01 is tool 9002, with 3 held. Using one sends par[]=9002&par[]=1 and leaves the
        // slot showing 2.
        Run("click PVZ_windowBloodLiquid/01", "wait 0.5", "click PVZ_Window_msgItemOption/Button_sure", "wait 0.5");
        Assert.Equal(1, Asked("m=hppool&a=incrhppool&par[]=9002&par[]=1&"));
        Assert.Contains("YellowBanner label=\"The reserve now holds 700.\"", Run("show"));
        Assert.Equal("2", liquid.tool_amounts[1].text);
        // hppool.init is asked twice: once when the pool opens and once more after the potion is
        // used.
        Assert.Equal(2, Asked("m=hppool&a=init&"));

        // From here on the shop refuses. Buying one of merchandise 73 shows the generic error
        // banner, and slot 02 stays at 0.
        Reply("amf/shop.buy", "{\"status\":\"fail\"}");
        Run("wait 2", "click PVZ_windowBloodLiquid/02", "wait 0.5", "click PVZ_Window_msgItemOption/Button_sure", "wait 0.5",
            "click PVZ_Window_msgItemOption/Button_sure", "wait 0.5");
        Assert.Equal(1, Asked("m=shop&a=buy&id=73&num=1&"));
        Assert.Contains("YellowBanner label=\"Something went wrong.\"", Run("show"));
        Assert.Equal("0", liquid.tool_amounts[2].text);
        // The final -40 equals two Small Potions at 20 each. The refused purchase at 50 is not
        // charged.
        Assert.Equal(-40, game_manager.Player.RMB);
    }

    [Fact]
    public void PoolWithNoLimitShowsEmptyAndAsksNoState()
    {
        // The Replace changes only the quoted "1000", which is pool_hp_max, so the limit becomes 0
        // while the reserve stays at 500.
        Reply("amf/hppool.init", Pool.Replace("\"1000\"", "\"0\""));
        Reply("amf/apiuser.GetRestoreHpState", "1");
        string screen = Run("open PVZ_windowBloodPool", "wait 0.5", "show");
        Assert.Equal("bp0", Window<PVZ_windowBloodPool>("PVZ_windowBloodPool").bloodPoolTex.mainTexture.name);
        Assert.Contains("YellowBanner label=\"error\"", screen);
        // With no limit, the window shows the error banner and the empty texture bp0. It never
        // asks for the auto-heal state and leaves the switch label blank.
        Assert.Equal(0, Asked("GetRestoreHpState"));
        Assert.Contains("ButtonSwitchLabel label=\"\"", screen);
    }

    [Fact]
    public void OverfillIsSentOnlyOnceAcceptedAndARefusedUseKeepsTheStock()
    {
        Reply("amf/hppool.init", Pool);
        // A response of 0 in this reply is a refusal, and the data text is shown as the line
        // error.
        Reply("amf/hppool.incrhppool", "<reply><response>0</response><data>The pool is busy</data></reply>");
        // Slot 01 is the medium potion, worth 200. Two Add_count clicks make the quantity 3, and
        // 500 + 3 × 200 = 1100 exceeds the 1000 limit. The warning therefore comes up before any
        // incrhppool request is sent.
        Run("open PVZ_windowBloodPool", "wait 0.5", "click PVZ_windowBloodPool/Button_sure", "wait 0.5",
            "click PVZ_windowBloodLiquid/01", "wait 0.5", "click PVZ_Window_msgItemOption/Add_count",
            "click PVZ_Window_msgItemOption/Add_count", "click PVZ_Window_msgItemOption/Button_sure", "wait 0.5");
        Assert.Equal(0, Asked("incrhppool"));
        Assert.Contains("messageboxlabel label=\"This fills the reserve past its limit. Use it anyway?\"", Run("show PVZ_Window_msgItemOption"));

        // Only after the overfill is accepted is the use of 3 sent.
        Run("click PVZ_Window_msgItemOption/Button_sure", "wait 0.5");
        Assert.Equal(1, Asked("m=hppool&a=incrhppool&par[]=9002&par[]=3&"));
        Assert.Contains("errorLabel label=\"The pool is busy\"", Run("show PVZ_messagebox_lineError"));
        // Because the server refused the use, the warehouse keeps all 3 of tool 9002 and the slot
        // label still reads 3.
        Assert.Equal(3, pvz_wareHouseManager.getToolByIDfromToolWareHouseList(9002).Get_amount());
        Assert.Equal("3", Window<PVZ_windowBloodLiquid>("PVZ_windowBloodLiquid").tool_amounts[1].text);
    }

    [Fact]
    public void SoulUpdateListsEachBonusOldAndNewAndLevelZeroIsAnError()
    {
        // The talent window's state after a soul level-up: its talent data and the chosen plant.
        Run("open PVZ_window_plantGenius", "wait 0.5");
        // The soul window reads the chosen plant through this static instance. The instance and
        // its Data are therefore set by hand before the soul window opens.
        PVZ_window_plantGenius.instance = Window<PVZ_window_plantGenius>("PVZ_window_plantGenius");
        PVZ_window_plantGenius.instance.data = new PVZ_window_plantGenius.Data { root = PlantGeniusXmlData.GetData(null), plantInfo = Plant() };
        Run("open PVZ_windowSoulUpdate", "wait 0.5");
        PVZ_windowSoulUpdate window = Window<PVZ_windowSoulUpdate>("PVZ_windowSoulUpdate");
        // At soul level "2", the test expects each bonus line to run from the level-1 value to the
        // level-2 value, for example 2% to 4% for HP.
        window.initPanel(PVZ_window_plantGenius.instance.data.root, "2");
        Assert.Equal("HP bonus: 2% to 4%\nAttack bonus: 2% to 4%\nPrecision bonus: 1% to 2%\nDodge bonus: 1% to 2%\n"
            + "Speed bonus: 1% to 2%\nExtra damage: 1% to 2%\nDamage taken less: 1% to 2%", window.mainText.text);
        Assert.Equal("The soul of Thorn Bush grew!", window.description1.text);
        Assert.Equal("Soul level 2", window.description2.text);

        // Level "0" is treated as bad game data. The test expects the error text and the soul
        // window closed after half a second.
        window.initPanel(PVZ_window_plantGenius.instance.data.root, "0");
        string screen = Run("wait 0.5", "show");
        Assert.Contains("The game data is not as expected.", screen);
        Assert.DoesNotContain("PVZ_windowSoulUpdate", screen);
    }

    [Fact]
    public void GardenCardTapTakesTheFirstFreeCellAndADropTheCellUnderIt()
    {
        // Six flowerpots allow the planting. A response of 1 from garden.add accepts the plant.
        game_manager.Player.flowerpotNum = 6;
        Reply("amf/garden.add", "<reply><response>1</response></reply>");
        Run("open PVZ_window_garden", "open PVZ_window_gardentable_plant", "open PVZ_window_gardenChoosePlantpanle", "wait 0.5",
            "press " + Cards, "wait 0.1", "release " + Cards, "wait 0.5");
        PVZ_window_garden garden = Window<PVZ_window_garden>("PVZ_window_garden");
        // A tap places plant 11 in garden 7 at the first free cell, x=4, y=2. putInPosition stores
        // that cell as x × 10 + y, so 4 × 10 + 2 = 42.
        Assert.Equal(1, Asked("m=garden&a=add&gid=7&oid=11&x=4&y=2&"));
        Assert.Equal(42, garden.putInPosition);
        Assert.Equal(new Vector2(4, 2), PVZ_garden_manager.LastAddPosition);
        Assert.DoesNotContain("PVZ_window_gardentable_my", Run("show"));

        // A small drag followed by a move of (-50, -50) brings the card over cell (4, 1), whose
        // bottom sprite turns green to mark a valid drop.
        Run("press " + Cards, "drag " + Cards + " 0 10", "drag " + Cards + " -50 -50");
        Assert.Contains("buttom sprite=green", Run("show PVZ_window_gardentable_my"));
        Run("release " + Cards, "wait 0.5");
        Assert.Equal(1, Asked("m=garden&a=add&gid=7&oid=11&x=4&y=1&"));
        // A drop goes to the cell under the card, so putInPosition is 4 × 10 + 1 = 41. The garden
        // table closes after the add.
        Assert.Equal(41, garden.putInPosition);
        Assert.DoesNotContain("PVZ_window_gardentable_my", Run("show"));
    }

    [Fact]
    public void GardenCardTapSkipsRedCellsAndCellsAPlantTakes()
    {
        game_manager.Player.flowerpotNum = 6;
        Reply("amf/garden.add", "<reply><response>1</response></reply>");
        Run("open PVZ_window_garden", "open PVZ_window_gardentable_plant", "open PVZ_window_gardenChoosePlantpanle", "wait 0.5", "press " + Cards);
        PVZ_window_gardentable_plant cells = Window<PVZ_window_garden>("PVZ_window_garden").gardenPlantPanle;
        // A red cell counts as not free, so the tap skips 42 and takes (5, 2), which becomes cell
        // 52.
        Window<PVZ_window_gardentable_my>("PVZ_window_gardentable_my").cell42.spriteName = "red";
        Run("release " + Cards, "wait 0.5");
        Assert.Equal(1, Asked("m=garden&a=add&gid=7&oid=11&x=5&y=2&"));

        // The width-2 Twin Gourd (card1) beside a plant in 52; then Thorn Bush (card0) in 52 under a Twin Gourd in 42.
        Window<PVZ_window_gardentable_my>("PVZ_window_gardentable_my").cell42.spriteName = "green";
        // With a plant in 52, the width-2 Twin Gourd cannot use 42. The test expects it at (4, 1)
        // instead.
        cells.getCell(52).organisms_info = pvz_wareHouseManager.getOrgList()[0];
        Run("press " + Cards.Replace("card0", "card1"), "wait 0.1", "release " + Cards.Replace("card0", "card1"), "wait 0.5");
        Assert.Equal(1, Asked("m=garden&a=add&gid=7&oid=12&x=4&y=1&"));
        cells.getCell(52).organisms_info = null;
        // Cell 52 is emptied and a Twin Gourd is placed in 42. Thorn Bush must then take 52, which
        // sends (4, 1) according to the expected request, and must not take the occupied 42.
        cells.getCell(42).organisms_info = pvz_wareHouseManager.getOrgList()[1];
        Run("press " + Cards, "wait 0.1", "release " + Cards, "wait 0.5");
        Assert.Equal(1, Asked("m=garden&a=add&gid=7&oid=11&x=4&y=1&"));
        // No request ever asked for (4, 2) in this test, because every tap avoided cell 42.
        Assert.Equal(0, Asked("x=4&y=2&"));
    }

    [Fact]
    public void DropAtThePotLimitOrOffTheGridSendsNothing()
    {
        // Used pots equal the limit, so a drop is refused with the banner. The chooser panel stays
        // visible because no planting happened.
        game_manager.Player.flowerpotNum = 2;
        game_manager.Player.nowFlowerpotNum = 2;
        Run("open PVZ_window_garden", "open PVZ_window_gardentable_plant", "open PVZ_window_gardenChoosePlantpanle", "wait 0.5",
            "press " + Cards, "drag " + Cards + " 0 10", "drag " + Cards + " -50 -50", "release " + Cards, "wait 0.1");
        string screen = Run("show");
        Assert.Contains("YellowBanner label=\"Every flowerpot is in use.\"", screen);
        Assert.DoesNotContain("PVZ_window_gardenChoosePlantpanle (hidden)", screen);

        game_manager.Player.flowerpotNum = 6;
        // A drag of 300 to the right leaves the grid, so the bottom sprite shows red. Releasing
        // there sends no garden request at all.
        Run("press " + Cards, "drag " + Cards + " 0 10", "drag " + Cards + " 300 0");
        Assert.Contains("buttom sprite=red", Run("show PVZ_window_gardentable_my"));
        screen = Run("release " + Cards, "wait 0.5", "show");
        Assert.DoesNotContain("PVZ_window_gardenChoosePlantpanle (hidden)", screen);
        Assert.Equal(0, Asked("m=garden"));
    }

    [Fact]
    public void BattleTitleAgainstTheComputer()
    {
        Run("open PVZ_battleTitle", "wait 0.5");
        PVZ_windowBattleTitle title = Window<PVZ_windowBattleTitle>("PVZ_battleTitle");
        // These statics choose a computer (PVE) battle for initBattleTitle. IsPVE is cleared after
        // use so other tests do not inherit it.
        PVZ_battlemanager.battleType = (int)pvz_battlefieldType.computer;
        PVZ_battlemanager.IsPVE = true;
        title.initBattleTitle();
        title.UpdateHuiHe(3, 5);
        // At 250 of 1000 the label reads "250/1000", and the bar's x scale is expected to be
        // 129.25.
        title.SetBossBlood(250, 1000);
        PVZ_battlemanager.IsPVE = false;

        string screen = Run("show PVZ_battleTitle");
        Assert.Contains("left_TeamLabel label=\"Ann\"", screen);
        Assert.Contains("right_TeamLabel label=\"Zombies\"", screen);
        Assert.Contains("left_playerLv label=\"Lv:12\"", screen);
        Assert.Contains("right_playerLv label=\"Lv:??\"", screen);
        Assert.Contains("HuiHeLabel label=\"3/20\"", screen);
        Assert.Equal("250/1000", title.BossBloodNum.numLabel.text);
        Assert.Equal(new Vector3(129.25f, 26, 1), title.BossBlood.transform.localScale);
        // Against the computer, both VIP marks are hidden by scaling them to zero.
        Assert.Equal(Vector3.zero, title.vip_obj.transform.localScale);
        Assert.Equal(Vector3.zero, title.vip_obj2.transform.localScale);

        Run("click PVZ_battleTitle/ButtonskipBattle");
        // The skip button only sets the static IsSkip. It is reset here so other tests are not
        // affected.
        Assert.True(PVZ_battlemanager.IsSkip);
        PVZ_battlemanager.IsSkip = false;
    }

    [Fact]
    public void SkillFormsShowTheSkillsNameGradeAndDescription()
    {
        each_skill learned = new each_skill { name = "Thorn Volley", grade = "2", describe = "Hits three foes." };
        each_skill before = new each_skill { name = "Thorn Volley", grade = "1", describe = "Hits two foes." };
        PVZ_organisms_info plant = Plant();
        PVZ_compound_manager.SetOrginfoOld(plant);
        Run("open PVZ_windowTagCompound_zhiwuqianghua", "open PVZ_windowQianghua", "wait 0.5");
        // The two-argument initPanel call later in this test takes the learned skill from the
        // first button of the strengthen tab, so that button gets the level-2 skill here.
        Window<PVZ_windowTagCompound_zhiwuqianghua>("PVZ_windowTagCompound_zhiwuqianghua").buttons[0].skillctrl = new skill_ctrl(learned);
        PVZ_windowQianghua window = Window<PVZ_windowQianghua>("PVZ_windowQianghua");
        // Passing the earlier and learned skill records makes the window a skill-growth result:
        // the grow labels read grade 1 and grade 2, and there is no separate skill label.
        window.initPanel(plant, PVZ_Tool_manager.getToolInfoByID(49), new skill_ctrl(before), new skill_ctrl(learned));
        string screen = Run("show PVZ_windowQianghua");
        Assert.Contains("grow_label1 label=\"1\"", screen);
        Assert.Contains("grow_label2 label=\"2\"", screen);
        Assert.Contains("textLabel_description label=\"The skill grew stronger.\"", screen);
        Assert.DoesNotContain("skill_strengthen_label", screen);

        // Without skill arguments, the test expects the window to show the skill learned from the
        // tab's button: its name in the sentence and its description in the second label.
        window.initPanel(plant, PVZ_Tool_manager.getToolInfoByID(49));
        Assert.Equal("Thorn Bush learned Thorn Volley.", window.textLabel_skill_label.text);
        Assert.Equal("Hits three foes.", window.textLabel_huifu_skill_label.text);
    }
}

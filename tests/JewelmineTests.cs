// jewelmine: the mine opened from the main screen's button (gates, zombies, hits, rewards, bought digs),
// its tutorial overlay, the VIP and pass-gate windows, the held tips; then refused and missing replies.
using UnityEngine;
using Xunit;

public class JewelmineTests : GameTest
{
    private const string Zombie = "PVZ_jewelMineTitle/ZombiePosition/ZombiePosition0/5(Clone)";

    private static string GateInfo(string count, string helper, string canBuy)
    {
        return "{\"count\":\"" + count + "\",\"level\":\"3\",\"probability\":\"35\",\"max_multiple\":\"4\",\"helper\":\"" + helper
            + "\",\"can_buy_count\":\"" + canBuy + "\",\"rate\":\"47\",\"level_reward\":[{\"id\":\"885\",\"amount\":\"2\"},{\"id\":\"940\",\"amount\":\"1\"}],"
            + "\"zombies\":[{\"id\":\"11\",\"pi\":\"5\",\"pt\":\"0\",\"dt\":\"0\",\"bs\":\"0\",\"hp\":\"2\",\"hm\":\"2\",\"na\":\"Digger\"},"
            + "{\"id\":\"12\",\"pi\":\"6\",\"pt\":\"2\",\"dt\":\"1\",\"bs\":\"1\",\"hp\":\"1\",\"hm\":\"1\",\"na\":\"Boss\"}]}";
    }

    private static string Beat(string isUp)
    {
        return "{\"beat_reward\":[{\"id\":\"885\",\"amount\":\"3\"},{\"id\":\"896\",\"amount\":\"1\"}],\"is_death\":\"0\",\"is_first\":\"0\",\"is_up\":\""
            + isUp + "\",\"multiple\":\"2\",\"up_reward\":[{\"id\":\"940\",\"amount\":\"2\"}],\"probability\":\"60\",\"rate\":\"80\"}";
    }

    /// <summary>The main screen and title bar first (the mine's return shows them unchecked), then the mine's button.</summary>
    private string OpenMine()
    {
        Run("wait 0.5", "open PVZ_windowMain", "open PVZ_title", "open PVZ_Button_MainSceenJewelMine", "wait 0.5",
            "click PVZ_Button_MainSceenJewelMine", "wait 0.1", "wait 2");
        return Run("show PVZ_jewelMineTitle");
    }

    [Fact]
    public void MineShowsTheGateAndAHitGivesItsRewardsThenDigsAreBought()
    {
        Reply("amf/zombie.getinfo", GateInfo("2", "3", "5"));
        Reply("amf/zombie.beat", Beat("0"));
        Reply("amf/zombie.addcount", "7");
        string mine = OpenMine();
        Assert.Contains("oneNumberRoot\n    Number1 sprite=gate3", mine);
        Assert.Contains("LeftAttackoneNumberRoot\n    Number1 sprite=n2", mine);
        Assert.Contains("BaojiProgressBar slider=0.35", mine);
        Assert.Contains("GateProgressBar slider=0.47", mine);
        Assert.Contains("maxBaojiTimeSprite sprite=y4", mine);
        Assert.Contains("5(Clone) [button]\n        HPBar(Clone) slider=1", mine);
        Assert.Contains("6(Clone) [button]\n        SmallHPBar(Clone) slider=1", mine);
        Assert.Equal("(0.0, 10.0, 200.0)", NGUI_manager.UIScaleRoot.transform.Find(Zombie).localPosition.ToString());

        Run("click " + Zombie, "wait 0.1", "wait 3.5");
        string award = Run("show PVZ_windowbattleAward");
        Assert.Contains("label=\"Red gem 1 x3\"", award);
        Assert.Contains("label=\"Green gem 1 x1\"", award);
        Assert.Equal(3, pvz_wareHouseManager.getToolByIDfromToolWareHouseList(885).Get_amount());
        Assert.Contains("Number1 sprite=n1", Run("show PVZ_jewelMineTitle/LeftAttackoneNumberRoot"));
        Assert.Contains("HPBar(Clone) slider=0.5", Run("show PVZ_jewelMineTitle/ZombiePosition/ZombiePosition0"));

        Run("click PVZ_windowbattleAward/sure", "wait 1.5", "click PVZ_jewelMineTitle/AddAttackTime", "wait 0.5",
            "click PVZ_Window_msgItemOption/Add_count");
        Assert.Contains("Spend [ff0000]20 diamonds[3f3f3f] for [ff0000]2 digs", Run("show PVZ_Window_msgItemOption"));
        Run("click PVZ_Window_msgItemOption/Button_sure", "wait 0.1", "wait 1");
        Assert.Contains("Number1 sprite=n7", Run("show PVZ_jewelMineTitle/LeftAttackoneNumberRoot"));
        Assert.Contains("YellowBanner label=\"Digs bought.\"", Run("show"));

        Run("click PVZ_jewelMineTitle/ReturnButton", "wait 1");
        Assert.True(NGUI_manager.mainWindow.gameObject.activeSelf);
        Assert.True(NGUI_manager.playerTitle.gameObject.activeSelf);
        Assert.Null(PVZ_jewelMineTitle.Instance);
    }

    [Fact]
    public void TutorialOverlayLeadsThroughTheFirstHit()
    {
        Reply("amf/zombie.getinfo", GateInfo("2", "1", "5"));
        Reply("amf/zombie.beat", Beat("0"));
        OpenMine();
        Assert.Contains("text label=\"Tap a zombie to dig for gems.\"", Run("show PVZ_newPlayer_win"));

        Run("click " + Zombie, "wait 0.1", "wait 3.5");
        Assert.Contains("text label=\"These are the gems you dug out.\"", Run("show PVZ_newPlayer_win"));
        Run("click PVZ_windowbattleAward/sure", "wait 0.5");
        string third = Run("show PVZ_newPlayer_win");
        Assert.Contains("text label=\"A crit gives more gems. Dig again!\"", third);
        Assert.Contains("OkButton(Clone)", third);

        Run("click PVZ_newPlayer_win/font/OkButton(Clone)", "wait 0.5");
        string second = Run("show PVZ_newPlayer_win");
        Assert.DoesNotContain("OkButton(Clone)", second);
        Assert.Contains("text label=\"Tap a zombie to dig for gems.\"", second);
    }

    [Fact]
    public void VipWindowLeadsToTheCardsAndAGateUpShowsThePassGateRewards()
    {
        Reply("pvz/index.php/Warehouse/index", "<root><response>1</response><warehouse organism_grid=\"12\"><tools><item id=\"499\" amount=\"2\"/></tools></warehouse></root>");
        Reply("amf/zombie.getinfo", GateInfo("2", "3", "5"));
        Reply("amf/zombie.beat", Beat("1"));
        OpenMine();
        Run("click PVZ_jewelMineTitle/VipButton", "wait 0.5");
        Assert.Contains("Label label=\"Become VIP\"", Run("show PVZ_JewelMineVipRewardWindow"));
        Run("click PVZ_JewelMineVipRewardWindow/ContinueVipButton", "wait 1");
        Assert.Contains("labelNum_01 label=\"2\"", Run("show PVZ_VIPbuy"));

        Run("click " + Zombie, "wait 0.1", "wait 3.5", "click PVZ_windowbattleAward/sure", "wait 3");
        string gate = Run("show PVZ_JewelPassGatewindow");
        Assert.Contains("OneNumberRoot\n    Number1 sprite=gate3", gate);
        Assert.Contains("Label label=\"Light gem 1\"\n        Num label=\"x2\"", gate);
        Assert.Equal(2, pvz_wareHouseManager.getToolByIDfromToolWareHouseList(940).Get_amount());

        Reply("amf/zombie.getinfo", GateInfo("2", "3", "5").Replace("\"level\":\"3\"", "\"level\":\"4\"").Replace("\"amount\":\"1\"}]", "\"amount\":\"6\"}]"));
        Run("click PVZ_JewelPassGatewindow/CloseButton", "wait 2.5", "wait 0.5");
        Assert.Null(Window<PVZ_JewelPassGateWindow>("PVZ_JewelPassGatewindow"));
        Assert.Contains("Number1 sprite=gate4", Run("show PVZ_jewelMineTitle/oneNumberRoot"));
        string tips = Run("press PVZ_jewelMineTitle/PassReward", "wait 0.5", "show PVZ_jewelMineTitle/PassReward");
        Assert.Contains("ItemName label=\"Light gem 1\"\n      count label=\"x6\"", tips);
        Assert.DoesNotContain("x1", tips);

        // A second gate up plays the pass animation visibly again.
        Run("release PVZ_jewelMineTitle/PassReward", "wait 1", "click " + Zombie, "wait 0.1", "wait 3.5", "click PVZ_windowbattleAward/sure", "wait 1.5");
        Assert.True(PVZ_jewelMineTitle.Instance.transform.Find("Root/PassGate(Clone)").GetComponentInChildren<SmoothMoves.BoneAnimation>().renderer.enabled);
    }

    [Fact]
    public void HeldTipsShowTheHelpAndTheGateRewardsUntilReleased()
    {
        Reply("amf/zombie.getinfo", GateInfo("2", "3", "5").Replace("\"amount\":\"2\"}", "\"amount\":\"40000\"}"));
        OpenMine();
        Run("press PVZ_jewelMineTitle/HelpButton", "wait 0.5");
        Assert.Contains("PVZ_jewelMineHelpTips", Run("show PVZ_jewelMineTitle/HelpButton"));
        Run("release PVZ_jewelMineTitle/HelpButton", "wait 1");
        Assert.DoesNotContain("PVZ_jewelMineHelpTips", Run("show PVZ_jewelMineTitle/HelpButton"));

        Run("press PVZ_jewelMineTitle/PassReward", "wait 0.5");
        string tips = Run("show PVZ_jewelMineTitle/PassReward");
        Assert.Contains("ItemName label=\"Red gem 1\"\n      count label=\"x40000\"", tips);
        Assert.Contains("ItemName label=\"Light gem 1\"\n      count label=\"x1\"", tips);
        Assert.DoesNotContain("RewardItemTransform2", tips);
        Run("release PVZ_jewelMineTitle/PassReward", "wait 1");
        Assert.DoesNotContain("PVZ_JewelMinePassGateRewardTipsWindow", Run("show PVZ_jewelMineTitle/PassReward"));
    }

    [Fact]
    public void RefusedGateInfoShowsTheErrorAndNoZombie()
    {
        Reply("amf/zombie.getinfo", "<root><response>0</response><data>Mine closed</data></root>");
        string mine = OpenMine();
        Assert.DoesNotContain("(Clone)", mine);
        Assert.Contains("errorLabel label=\"Mine closed\"", Run("show PVZ_messagebox_lineError"));
    }

    [Fact]
    public void WithoutDigsOrPurchasesAClickOnlyShowsTheBanner()
    {
        Reply("amf/zombie.getinfo", GateInfo("0", "3", "0"));
        Reply("amf/zombie.beat", Beat("0"));
        OpenMine();
        Run("click " + Zombie, "wait 0.1");
        Assert.Contains("YellowBanner label=\"No more digs can be bought today.\"", Run("show"));
        Run("wait 3.5");
        Assert.Null(Window<PVZ_windowbattleAward>("PVZ_windowbattleAward"));
        Assert.Null(Window<PVZ_Window_msgItemOption>("PVZ_Window_msgItemOption"));
    }

    [Fact]
    public void UnreadableHitReplyLeavesTheNextClickFree()
    {
        Reply("amf/zombie.getinfo", GateInfo("2", "3", "5"));
        Reply("amf/zombie.beat", "not json");
        OpenMine();
        Run("click " + Zombie, "wait 0.1", "wait 1");
        Reply("amf/zombie.beat", Beat("0"));
        Run("click " + Zombie, "wait 0.1", "wait 3.5");
        Assert.Contains("label=\"Red gem 1 x3\"", Run("show PVZ_windowbattleAward"));
    }

    [Fact]
    public void BadDigReplyAndMissingHitReply()
    {
        Reply("amf/zombie.getinfo", GateInfo("0", "3", "5"));
        Reply("amf/zombie.addcount", "sold out");
        OpenMine();
        Run("click PVZ_jewelMineTitle/AddAttackTime", "wait 0.5", "click PVZ_Window_msgItemOption/Button_sure", "wait 0.1", "wait 1");
        Assert.Contains("Number1 sprite=n0", Run("show PVZ_jewelMineTitle/LeftAttackoneNumberRoot"));

        Reply("amf/zombie.addcount", "3");
        Run("click PVZ_jewelMineTitle/AddAttackTime", "wait 0.5", "click PVZ_Window_msgItemOption/Button_sure", "wait 0.1", "wait 1");
        Run("click " + Zombie, "wait 0.1", "wait 1");
        Assert.Contains("404", Window<PVZ_messagebox_errorLine>("PVZ_messagebox_lineError").errorLabel.text);

        // The missing reply frees the next click, which gets its reward.
        Reply("amf/zombie.beat", Beat("0"));
        Run("click " + Zombie, "wait 0.1", "wait 3.5");
        Assert.Contains("label=\"Red gem 1 x3\"", Run("show PVZ_windowbattleAward"));
    }
}

// crossserver: the cross-server arena's qualifying screen, sign-up rules, challenge, knockout
// bracket, guesses, rank rewards and voucher shop, run through the player against reply files.
using UnityEngine;
using Xunit;

public class CrossServerTests : GameTest
{
    private const string Q = "amf/serverbattle.";

    /// <summary>Reply text written with ' for ".</summary>
    private void R(string file, string text)
    {
        // Every ' becomes ", so a reply text can never hold a literal apostrophe; this lets the
        // JSON replies be written inline without escaped quotes.
        Reply(file, text.Replace('\'', '"'));
    }

    /// <summary>A player of the replies: name, id, server (server_name and serverName), more fields.</summary>
    private static string U(string name, string id, string server, string more = "")
    {
        // The integral field is "1" followed by the id, so id "7" gives "17", and face_url is
        // "f7". The optional extra text is appended raw after the last field, so it must start
        // with a comma, as Orgs' result and the win4 or rank fields passed in do.
        return "{'nickname':'" + name + "','grade':'30','integral':'1" + id + "','face_url':'f" + id + "','vip_grade':'0','vip_etime':'0','new_id':'"
            + id + "','server_name':'" + server + "','serverName':'" + server + "'" + more + "}";
    }

    /// <summary>
    /// Builds the organisms field for U, leading comma included; each id gives an organisms_id of
    /// "31" plus the id and the same id as quality_id. Orgs("2", "3") yields 312 and 313 with
    /// qualities 2 and 3, and Orgs() yields an empty list.
    /// </summary>
    private static string Orgs(params string[] ids)
    {
        string list = "";
        // The separator goes in only once the list is non-empty, so there is never a leading comma
        // inside the brackets.
        foreach (string id in ids) list += (list.Length > 0 ? "," : "") + "{'organisms_id':'31" + id + "','quality_id':'" + id + "'}";
        return ",'organisms':[" + list + "]";
    }

    /// <summary>
    /// Registers the qualifying reply; calling it again replaces the reply, so later refetches show
    /// the new remaining count. Extra rewards are appended after the two default ones, so the
    /// argument must start with a comma.
    /// </summary>
    private void Qualifying(string remaining, string moreRewards = "")
    {
        // add_count cost 20 for n 5 is what the buy dialog quotes ("Buy 5 more challenges for 20
        // diamonds?"), and reward index 1 with amount 10 is shown as "X10".
        R(Q + "qualifying", "{'remaining_challenges':'" + remaining + "','integral':'120','meritorious':'40','qualifyingEndTime':'Sunday','userGroup':'2',"
            + "'serverGroup':'1','add_count':{'cost':'20','n':'5'},'reward':[{'index':'1','tool_id':'850','amount':'10'},{'index':'2','tool_id':'2','amount':'1'}"
            + moreRewards + "]}");
    }

    /// <summary>
    /// Three bracket groups: 501 is open between users 7 and 11, 502 has status 4 and no users, and
    /// 503 has status 3 and was won by user 9. The final screen gives buttons to nodeGroup0 and
    /// nodeGroup2 but none to nodeGroup1, and names Bob, the 503 winner, as champion.
    /// </summary>
    private void Knockout(string myGuess)
    {
        R(Q + "knockout", "{'next_stime':'Monday','myGuess':'" + myGuess + "','serverGroup':'2','users':[" + U("Ann", "7", "S1", ",'win4':'0'") + ","
            + U("Bob", "9", "S4", ",'win4':'1'") + "],'groups':[{'index':'1','id':'501','status':'1','winner':'0','user_a':'7','user_b':'11'},"
            + "{'index':'2','id':'502','status':'4','winner':'0','user_a':'0','user_b':'0'},{'index':'3','id':'503','status':'3','winner':'9','user_a':'7','user_b':'9'}]}");
    }

    private void AllGuess(string myGuess)
    {
        // Group 501 has no winner and no guess of the player's, while 503 has winner 9 and
        // my_guess 9, so the two rows differ in their result sprites.
        R(Q + "allGuess", "{'myGuess':'" + myGuess + "','groups':[{'id':'501','stage':'4','type':'1','lucky':'1','winner':'0','my_guess':'0','award':'0','user_a':"
            + U("Ann", "7", "S1") + ",'user_b':" + U("Cid", "11", "S2") + "},{'id':'503','stage':'3','type':'2','lucky':'0','winner':'9','my_guess':'9','award':'0',"
            + "'user_a':" + U("Ann", "7", "S1") + ",'user_b':" + U("Bob", "9", "S4") + "}]}");
    }

    private void KnockoutReward(string myRank, string status)
    {
        // The same four tools serve both rank boxes; the rank 8 box swaps its first amount from 50
        // to 100, so the shown "X50" or "X100" tells which box is selected.
        string tools = "[{'tool_id':'850','amount':'50'},{'tool_id':'851','amount':'1'},{'tool_id':'2','amount':'10'},{'tool_id':'852','amount':'2'}]";
        R(Q + "knockoutReward", "{'myRank':'" + myRank + "','status':'" + status + "','etime':'Friday','reward':[{'rank':'16','tools':" + tools + "},"
            + "{'rank':'8','tools':" + tools.Replace("'50'", "'100'") + "}]}");
    }

    /// <summary>
    /// Waits for the replies in flight in short frames: a banner shown before a refetch (2 s of
    /// game time) outlives a slow reply.
    /// </summary>
    private void Settle()
    {
        Engine.Run(0.1f, 0.001f);
    }

    private void Start(int rmb)
    {
        // The short wait lets the start-up requests finish before the player and warehouse are
        // set, so nothing overwrites them afterwards.
        Run("wait 0.3");
        game_manager.Player.RMB = rmb;
        // The 100 of tool 850 are the vouchers the shop shows as labelHaveNum 100, and the base
        // the challenge reward adds to (100 + 7 = 107).
        pvz_wareHouseManager.updateWareHouse("<warehouse><tools><item id='850' amount='100'/></tools></warehouse>");
    }

    [Fact]
    public void QualifyingShowsItsDataOpensItsListsAndBuysChallenges()
    {
        Qualifying("3");
        // Empty replies for the rank, reward, message and buy calls, so every list window opened
        // below gets an answer.
        foreach (string a in new[] { "getIntegralTop", "qualifyingReward", "message", "addChallengeCount" }) R(Q + a, "{}");
        Start(500);

        string screen = Run("open CrossServerWindowQualifying", "wait 0.5", "show CrossServerWindowQualifying");
        Assert.Contains("labelRemaining_challenges label=\"3\"", screen);
        Assert.Contains("labelServer label=\"Servers A group 2\"", screen);
        Assert.Contains("labelAddCount label=\"X10\"", screen);
        // With only two rewards in the reply, the asserted icoRewardObj1 never appears on the
        // screen.
        Assert.DoesNotContain("icoRewardObj1", screen);

        screen = Run("click CrossServerWindowQualifying/Button_bag3", "wait 0.3", "click CrossServerWindowQualifying/Button_bag4", "wait 0.3",
            "click CrossServerWindowQualifying/Button_Msg", "wait 0.3", "show");
        Assert.Contains("CrossServerQualifyingRank", screen);
        Assert.Contains("CrossServerQualifyingAward", screen);
        Assert.Contains("CrossServerMsg", screen);

        // The reply is swapped to 8 before the purchase, so the refetch that follows the buy is
        // what changes the label from 3 to 8.
        Qualifying("8");
        Assert.Contains("Buy 5 more challenges for 20 diamonds?", Run("click CrossServerWindowQualifying/Button_AddCount", "wait 0.3", "show PVZ_Window_msgItemOption"));
        Run("click PVZ_Window_msgItemOption/Button_sure");
        // Settle lets the buy reply and the qualifying refetch finish in small frames; the banner
        // asserted below is still up afterwards.
        Settle();
        screen = Run("show");
        // 500 diamonds less the quoted cost of 20 leaves 480.
        Assert.Equal(480, game_manager.Player.RMB);
        Assert.Contains("YellowBanner label=\"Bought 5 more challenges for 20 diamonds.\"", screen);
        Assert.Contains("labelRemaining_challenges label=\"8\"", screen);

        // The back button leaves the qualifying window and returns to the main window.
        screen = Run("open PVZ_title", "click CrossServerWindowQualifying/Button_back", "wait 0.5", "show");
        Assert.DoesNotContain("CrossServerWindowQualifying", screen);
        Assert.Contains("PVZ_windowMain", screen);
    }

    [Fact]
    public void ApplyShowsTheRulesAndSignsUpFromItsLevel()
    {
        Qualifying("3");
        Start(0);
        // Opened from the rules button without Init, the apply window shows only the rule text and
        // no sign-up button.
        string screen = Run("open CrossServerWindowQualifying", "wait 0.5", "click CrossServerWindowQualifying/Button_Guize", "wait 0.3", "show CrossServerWindowApply");
        Assert.Contains("ruleLabel label=\"Challenge players", screen);
        Assert.DoesNotContain("ButtonApply", screen);

        CrossServerWindowApply apply = Window<CrossServerWindowApply>("CrossServerWindowApply");
        // registrationTimeRemaining is in seconds: 3725 s is 1 h 2 min 5 s, shown as "0 days 1
        // hours 2 minutes" with the seconds dropped.
        ruleDescription rule = new ruleDescription { isSignUp = "0", registrationLowestLevel = "40", registrationEndTime = "Friday", qualifyingStartTime = "Saturday", registrationTimeRemaining = "3725" };
        apply.Init(rule);
        // The short wait lets the re-initialised window lay out before the click; at level 40 the
        // sign-up is refused with the banner and the plant chooser stays closed.
        screen = Run("wait 0.1", "click CrossServerWindowApply/ButtonApply", "wait 0.3", "show");
        Assert.Contains("timeLabel label=\"0 days 1 hours 2 minutes\"", screen);
        Assert.Contains("ruleLabel label=\"Sign up from level 40 until Friday. Qualifying starts at Saturday.\"", screen);
        Assert.Contains("YellowBanner label=\"You need level 40 to sign up.\"", screen);
        Assert.DoesNotContain("PVZ_plantChoose", screen);

        // Lowering the level to 12 lets the same player sign up. The plant chooser then opens in
        // cross-server apply mode and the apply window hides.
        rule.registrationLowestLevel = "12";
        apply.Init(rule);
        Run("wait 0.1", "click CrossServerWindowApply/ButtonApply", "wait 0.3");
        Assert.True(Window<PVZ_windowPlantChoose>("PVZ_plantChoose").inCrossServerApply);
        Assert.False(apply.gameObject.activeSelf);

        Run("click CrossServerWindowQualifying/Button_Guize", "wait 0.3");
        // With isSignUp "1" the window shows the signed-up sprite and keeps the apply button
        // disabled.
        rule.isSignUp = "1";
        apply.Init(rule);
        screen = Run("show CrossServerWindowApply");
        Assert.Contains("applySprite sprite=6", screen);
        Assert.Contains("ButtonApply [button off]", screen);
    }

    [Fact]
    public void FindShowsTheOpponentAndTheChallengeEndsWithItsRewards()
    {
        Qualifying("3");
        // Both sides get vip_grade 2, but only the opponent gets a far vip_etime. The opponent
        // shows the v2-1 icon, and the player's own vip is left at etime 0 here. The opponent's
        // six organisms need a second page.
        R(Q + "getOpponent", "{'my':" + U("Ann", "7", "S1", Orgs("2")).Replace("'vip_grade':'0'", "'vip_grade':'2'") + ",'opponent':"
            + U("Bob", "9", "S4", Orgs("1", "2", "3", "4", "5", "2")).Replace("'vip_grade':'0','vip_etime':'0'", "'vip_grade':'2','vip_etime':'9999999999'") + "}");
        // The two entries for tool 850 (5 and 2) are summed, giving "Throne voucher x7" and 100 +
        // 7 = 107 in the warehouse; 851 goes from none to 1.
        R(Q + "challenge", "{'is_winning':'1','upi':'15','rewardData':{'tools':[{'id':'850','amount':'5'},{'id':'851','amount':'1'},{'id':'850','amount':'2'}],'organisms':[]}}");
        Start(0);

        // The opponent search takes between 6 and 7 seconds of game time. After 6 s the ready
        // window is absent, and one more second brings it up.
        Run("open CrossServerWindowQualifying", "wait 0.5", "click CrossServerWindowQualifying/Button_Find", "wait 6");
        Assert.Null(Window<CrossServerReadyAttack>("CrossServerReadyAttack"));
        string screen = Run("wait 1", "show CrossServerReadyAttack");
        Assert.Contains("labelPName label=\"Bob\"", screen);
        Assert.Contains("labelMServer label=\"S1\"", screen);
        // Slot 4 holds the fifth organism, quality 5, and the player's single organism with
        // quality 2 sits in slot 0.
        Assert.Contains("playerOrgQuality4 sprite=quality_5", screen);
        Assert.Contains("meOrgQuality0 sprite=quality_2", screen);
        // Five slots fit on a page, so palyerNext shows the sixth organism, quality 2, in slot 0.
        Assert.Contains("playerOrgQuality0 sprite=quality_2", Run("click CrossServerReadyAttack/palyerNext", "show CrossServerReadyAttack/playerOrgQuality0"));
        Assert.Contains("playerVipIco sprite=v2-1", screen);

        // Now the player's own vip is unexpired, and the new opponent has no vip and only two
        // organisms (qualities 1 and 3).
        R(Q + "getOpponent", "{'my':" + U("Ann", "7", "S1", Orgs("2")).Replace("'vip_grade':'0','vip_etime':'0'", "'vip_grade':'2','vip_etime':'9999999999'")
            + ",'opponent':" + U("Cid", "11", "S2", Orgs("1", "3")) + "}");
        screen = Run("click CrossServerReadyAttack/Button_back", "click CrossServerWindowQualifying/Button_Find", "wait 7", "show CrossServerReadyAttack");
        Assert.Contains("labelPName label=\"Cid\"", screen);
        // The empty sprite name after the label confirms that an expired or zero vip clears the
        // icon left by the previous opponent.
        Assert.Contains("playerVipIco sprite=\n", screen);
        // Slot 1 shows quality 3 and slot 2 is cleared, so none of the previous opponent's
        // organisms remain.
        Assert.Contains("playerOrgQuality1 sprite=quality_3\n  playerOrgQuality2 sprite=\n", screen);
        Assert.DoesNotContain("quality_5", screen);
        Assert.Equal(Vector3.one, Window<CrossServerReadyAttack>("CrossServerReadyAttack").meVipIco.transform.localScale);

        // Attack closes the qualifying window and plays the fight; the result text takes upi 15
        // from the challenge reply.
        screen = Run("click CrossServerReadyAttack/Attack", "wait 0.5", "show");
        Assert.DoesNotContain("CrossServerWindowQualifying", screen);
        Assert.Contains("PVZ_battleField", screen);
        Assert.Contains("left_TeamLabel label=\"Ann\"", screen);
        Assert.Contains("showText label=\"You won the challenge: 15 points.\"", screen);
        Assert.Contains("isWinSprite sprite=arena_win", screen);

        // OK on the result window hands out the rewards shown in the award window and leaves the
        // battlefield.
        screen = Run("click CrossServerReadyAttackOver/ButtonOK", "wait 0.3", "show");
        Assert.Contains("label=\"Throne voucher x7\"", screen);
        Assert.DoesNotContain("PVZ_battleField", screen);
        Assert.Equal(107, pvz_wareHouseManager.getToolByIDfromToolWareHouseList(850).Get_amount());
        Assert.Equal(1, pvz_wareHouseManager.getToolByIDfromToolWareHouseList(851).Get_amount());
    }

    [Fact]
    public void FiveRewardsFillTheQualifyingAndTheChallengeScreens()
    {
        // Three more rewards bring the list to five, so every reward slot on both screens is
        // filled.
        Qualifying("3", ",{'index':'3','tool_id':'851','amount':'1'},{'index':'4','tool_id':'852','amount':'2'},{'index':'5','tool_id':'2','amount':'3'}");
        R(Q + "getOpponent", "{'my':" + U("Ann", "7", "S1", Orgs("2")) + ",'opponent':" + U("Bob", "9", "S4", Orgs("1")) + "}");
        Start(0);

        Run("open CrossServerWindowQualifying", "wait 0.5");
        // AllOver means every request of the opening has been answered before the search starts.
        Assert.Equal(net_state.AllOver, PVZ_networkManager.netGroup.state);
        string screen = Run("click CrossServerWindowQualifying/Button_Find", "wait 7", "show");
        Assert.Contains("labelPName label=\"Bob\"", screen);
        // No banner appears, so filling five reward slots raises no error on either screen.
        Assert.DoesNotContain("YellowBanner", screen);
    }

    [Fact]
    public void FinalShowsTheBracketAndAReplayEndsBackInIt()
    {
        Knockout("1/3");
        // is_winning 0 is read from the assailant's side, so the defender (user 9) is shown as
        // winner and the assailant as loser.
        R(Q + "fightLog", "{'is_winning':'0','upi':'0','rewardData':{'tools':[],'organisms':[]},'assailant':" + U("Ann", "7", "S1") + ",'defender':" + U("Bob", "9", "S4") + "}");
        Start(0);

        string screen = Run("open CrossServerWindowFinal", "wait 0.5", "show CrossServerWindowFinal");
        Assert.Contains("nameGroup1 label=\"S4 Bob\"", screen);
        Assert.Contains("guessLabel label=\"1/3\"", screen);
        Assert.Contains("serverGroup sprite=017", screen);
        Assert.Contains("championName label=\"Bob\"", screen);
        // Carriage returns are stripped so that the expected text, written with \n, matches on any
        // line-ending convention.
        Assert.Contains("nodeGroup0 [button]\n    Icon sprite=07", screen.Replace("\r", ""));
        Assert.Contains("nodeGroup2 [button]\n    Icon sprite=09", screen.Replace("\r", ""));
        // The trailing space matches only a nodeGroup1 entry of its own; the empty group 502 gets
        // no node entry, while longer names such as nodeGroup10 are not matched.
        Assert.DoesNotContain("nodeGroup1 ", screen);
        CrossServerWindowFinal final = Window<CrossServerWindowFinal>("CrossServerWindowFinal");
        // Color32 is cast to Color so the line colours compare in the same float form the sprites
        // use.
        Assert.Equal((Color)new Color32(255, 233, 50, 255), final.lineGroup2[2].color);
        Assert.Equal((Color)new Color32(0, 228, 255, 255), final.lineGroup1[2].color);

        screen = Run("click CrossServerWindowFinal/nodeGroup2", "wait 0.5", "show CrossServerWindowFightOver");
        Assert.Contains("winnerLabel label=\"Bob\"", screen);
        Assert.Contains("loserLabel label=\"Ann\"", screen);
        // Closing the fight-over window returns to the bracket and shows no battle title.
        screen = Run("click CrossServerWindowFightOver/ButtonOK", "wait 0.3", "show");
        Assert.DoesNotContain("CrossServerWindowFightOver", screen);
        Assert.DoesNotContain("PVZ_battleTitle", screen);
        Assert.Contains("CrossServerWindowFinal", screen);
    }

    [Fact]
    public void GuessPlacesABetAndShowsTheRankingAndTheReward()
    {
        Knockout("1/3");
        AllGuess("1/3");
        // cost1 30 is what the first guess button charges (500 - 30 = 470), and reward 852 names
        // the box the guess pays out.
        R(Q + "getGroup", "{'cost1':'30','cost2':'80','reward':'852','user_a':" + U("Ann", "7", "S1", Orgs("2", "3")) + ",'user_b':" + U("Cid", "11", "S2", Orgs("1")) + "}");
        R(Q + "guess", "{}");
        R(Q + "guessTop", "{'my_amount':'4','top':[" + U("Eve", "21", "S5", ",'rank':'1','amount':'12'") + "]}");
        // The claimed guess award of 4 of tool 852 is shown as "Guess box x4".
        R(Q + "guessAward", "{'tool_id':'852','amount':'4'}");
        Start(500);

        string screen = Run("open CrossServerWindowFinal", "wait 0.5", "click CrossServerWindowFinal/ButtonGuessReward", "wait 0.5", "show CrossServerWindowGuessReward");
        Assert.Contains("myGuess label=\"1/3\"", screen);
        Assert.Contains("result sprite=011", screen);
        Assert.Contains("result sprite=09", screen);

        // Opening the guess for an open group closes the list window and shows the pair from
        // getGroup, with the second user's server and name separated by two spaces.
        screen = Run("click CrossServerWindowGuessReward/contentAll/GuessRewardButtonEachGroup/buttonToGuess", "wait 0.5", "show");
        Assert.DoesNotContain("CrossServerWindowGuessReward", screen);
        Assert.Contains("name_user_b label=\"S2  Cid\"", screen);
        Assert.Contains("quality sprite=quality_3", screen);

        // The knockout reply is swapped before the guess, so the refetch after it shows "2/3".
        Knockout("2/3");
        Run("click CrossServerWindowGuess/ButtonGuessA", "wait 0.3", "click CrossServerWindowGuessModel/ButtonAdvance");
        Settle();
        screen = Run("show");
        Assert.Equal(470, game_manager.Player.RMB);
        Assert.Contains("YellowBanner label=\"Your guess is placed.\"", screen);
        Assert.DoesNotContain("CrossServerWindowGuess", screen);
        Assert.Contains("guessLabel label=\"2/3\"", screen);

        // A new group reply before clicking another node proves the guess window reloads: only the
        // new quality 5 shows, and the earlier 3 and 1 are gone.
        R(Q + "getGroup", "{'cost1':'30','cost2':'80','reward':'851','user_a':" + U("Bob", "9", "S4", Orgs("4")) + ",'user_b':" + U("Dan", "13", "S3", Orgs("5")) + "}");
        screen = Run("click CrossServerWindowFinal/nodeGroup0", "wait 0.5", "show CrossServerWindowGuess");
        Assert.Contains("quality sprite=quality_5", screen);
        Assert.DoesNotContain("quality_3", screen);
        Assert.DoesNotContain("quality_1", screen);
        // With reward 851 the description opens with the coloured "Knockout box" name.
        Assert.StartsWith("[46EA0C]Knockout box\n", Window<CrossServerWindowGuess>("CrossServerWindowGuess").rewardDescriptionLabel.text);

        screen = Run("click CrossServerWindowFinal/ButtonGuessReward", "wait 0.5", "click CrossServerWindowGuessReward/ButtonGuessRank", "wait 0.3", "show CrossServerWindowGuessRank");
        Assert.Contains("myBoxNum label=\"4\"", screen);
        Assert.Contains("nickName label=\"Eve\"", screen);
        // The rank list is fetched again on each click; the second reply replaces the first, so
        // its entry shows and the old one is gone.
        R(Q + "guessTop", "{'my_amount':'5','top':[" + U("Fay", "23", "S6", ",'rank':'1','amount':'14'") + "]}");
        screen = Run("click CrossServerWindowGuessReward/ButtonGuessRank", "wait 0.3", "show CrossServerWindowGuessRank");
        Assert.Contains("nickName label=\"Fay\"", screen);
        Assert.DoesNotContain("Eve", screen);

        screen = Run("click CrossServerWindowGuessReward/ButtonGuessed", "click CrossServerWindowGuessReward/contentGuessed/GuessRewardButtonEachGroup/buttonReceiveReward",
            "wait 0.3", "show PVZ_windowbattleAward");
        Assert.Contains("label=\"Guess box x4\"", screen);
    }

    [Fact]
    public void RankRewardShowsTheBoxesAndClaimsTheNextOne()
    {
        Knockout("1/3");
        // Rank 4 with status 16 marks the rank 16 box as already claimed and leaves nothing to
        // claim.
        KnockoutReward("4", "16");
        R(Q + "knockoutAward", "{}");
        Start(0);

        string screen = Run("open CrossServerWindowFinal", "wait 0.5", "click CrossServerWindowFinal/ButtonRankReward", "wait 0.3", "show CrossServerWindowRankReward");
        Assert.Contains("myRankLabel label=\"My rank: [ff8c00]top 4\"", screen);
        Assert.Contains("endTimeLabel label=\"Claim until: [ff8c00]Friday\"", screen);
        Assert.Contains("Num label=\"X50\"", screen);
        Assert.Contains("haveReceived0", screen);
        Assert.Contains("ButtonReceiveReward [button off]", screen);
        Assert.Contains("buttonSprite sprite=3", screen);

        // Selecting the rank 8 box shows its X100 amount and enables the claim button.
        screen = Run("click CrossServerWindowRankReward/ButtonBox08", "show CrossServerWindowRankReward");
        Assert.Contains("Num label=\"X100\"", screen);
        Assert.Contains("ButtonReceiveReward [button]", screen);
        Assert.Contains("buttonSprite sprite=2", screen);

        // The reply is swapped to status 8 before the claim, so the refetch after it marks that
        // box received and disables the button again.
        KnockoutReward("4", "8");
        screen = Run("click CrossServerWindowRankReward/ButtonReceiveReward", "wait 0.5", "show");
        Assert.Contains("label=\"Throne voucher x100\"", screen);
        Assert.Contains("haveReceived1", screen);
        Assert.Contains("ButtonReceiveReward [button off]", screen);
    }

    [Fact]
    public void RankRewardItemShowsItsTipWhileHeld()
    {
        Knockout("1/3");
        KnockoutReward("4", "16");
        Start(0);

        // Before any press the tip window shows nothing.
        Assert.Equal("", Run("open CrossServerWindowFinal", "wait 0.5", "click CrossServerWindowFinal/ButtonRankReward", "wait 0.3",
            "show CrossServerWindowRankReward/WindowToolTips"));
        string tip = Run("press CrossServerWindowRankReward/rankRewards1", "wait 0.2", "show CrossServerWindowRankReward/WindowToolTips");
        Assert.Contains("Name label=\"[46EA0C]Knockout box\"", tip);
        Assert.Contains("Description label=\"[FFFFFF]Opens to a random reward.\"", tip);
        // Releasing the item hides the tip again, so the tip lasts only while the item is held.
        Assert.Equal("", Run("release CrossServerWindowRankReward/rankRewards1", "wait 0.3", "show CrossServerWindowRankReward/WindowToolTips"));
    }

    [Fact]
    public void ShopSellsForVouchersAndShowsTipsWhileHeld()
    {
        Qualifying("3");
        // Merchandise 31 sells tool 851 for 20 vouchers with num 10, and 32 sells tool 852 for 15
        // with num 5. Only two items exist, so there is no item03.
        R("amf/shop.getmerchandises", "[{'id':'31','p_id':'851','price':'20','num':'10'},{'id':'32','p_id':'852','price':'15','num':'5'}]");
        R("amf/shop.buy", "{}");
        Start(0);

        string screen = Run("open CrossServerWindowQualifying", "wait 0.5", "click CrossServerWindowQualifying/Button_bag2", "wait 0.3", "show CrossServerShop");
        Assert.Contains("labelHaveNum label=\"100\"", screen);
        Assert.Contains("toolName label=\"Knockout box (20 vouchers)\"", screen);
        Assert.Contains("item02", screen);
        Assert.DoesNotContain("item03", screen);

        // The qualifying reply is swapped before the purchase, and the refetch it triggers shows
        // the remaining label as 4.
        Qualifying("4");
        // Add_count raises the amount from 1 to 2, so the buy costs 2 × 20 = 40 vouchers and
        // leaves 100 - 40 = 60.
        Run("click CrossServerShop/contentBase/01/item01", "wait 0.3", "click PVZ_Window_msgItemOption/Add_count", "click PVZ_Window_msgItemOption/Button_sure");
        Settle();
        screen = Run("show");
        Assert.Contains("YellowBanner label=\"Spend 40 to buy 2 Knockout box?\"", screen);
        Assert.Contains("labelHaveNum label=\"60\"", screen);
        Assert.Contains("labelRemaining_challenges label=\"4\"", screen);

        // The tips open only after a hold of more than 0.5 s; they are still absent at 0.5 s and
        // shown by 1 s.
        Run("press CrossServerShop/contentBase/01/item02", "wait 0.5");
        Assert.Null(Window<CrossServerShopTips>("CrossServerShopTips"));
        // "At most 5" is the num of merchandise 32.
        Assert.Contains("labelNum label=\"At most 5\"", Run("wait 0.5", "show CrossServerShopTips"));
        Assert.Equal("", Run("release CrossServerShop/contentBase/01/item02", "wait 0.3", "show CrossServerShopTips"));
    }

    [Fact]
    public void RefusedOpponentOrTooFewDiamondsStartNoMatch()
    {
        Qualifying("3");
        // A refusal reply in XML carries its message in data; the search shows that message as an
        // error and opens no match.
        R(Q + "getOpponent", "<reply><response>0</response><data>No opponent now</data></reply>");
        Start(0);

        string screen = Run("open CrossServerWindowQualifying", "wait 0.5", "click CrossServerWindowQualifying/Button_Find", "wait 7", "show");
        Assert.Contains("errorLabel label=\"No opponent now\"", screen);
        Assert.DoesNotContain("CrossServerReadyAttack", screen);

        // With no challenges left and 0 diamonds, the search needs a purchase the player cannot
        // pay for.
        Qualifying("0");
        R(Q + "getOpponent", "{'my':" + U("Ann", "7", "S1", Orgs()) + ",'opponent':" + U("Bob", "9", "S4", Orgs()) + "}");
        // getNewDate refetches the qualifying data, so the swapped remaining count of 0 takes
        // effect before the click.
        Window<CrossServerWindowQualifying>("CrossServerWindowQualifying").getNewDate();
        screen = Run("wait 0.3", "click CrossServerWindowQualifying/Button_Find", "wait 0.1", "show");
        Assert.Contains("YellowBanner label=\"Not enough diamonds.\"", screen);
        Assert.DoesNotContain("PVZ_Window_msgItemOption", screen);
        // Even after the full search time no ready window appears, so the refused purchase also
        // stopped the search.
        Assert.DoesNotContain("CrossServerReadyAttack", Run("wait 7", "show"));
    }

    [Fact]
    public void UsedUpGuessesOpenNoGroup()
    {
        // With "3/3" every guess is used, so the guess button is refused and the list window stays
        // open.
        Knockout("3/3");
        AllGuess("3/3");
        R(Q + "getGroup", "{'cost1':'30','cost2':'80','reward':'852','user_a':" + U("Ann", "7", "S1", Orgs()) + ",'user_b':" + U("Cid", "11", "S2", Orgs()) + "}");
        Start(0);

        string screen = Run("open CrossServerWindowFinal", "wait 0.5", "click CrossServerWindowFinal/ButtonGuessReward", "wait 0.5",
            "click CrossServerWindowGuessReward/contentAll/GuessRewardButtonEachGroup/buttonToGuess", "wait 0.5", "show");
        Assert.Contains("YellowBanner label=\"You have used all your guesses.\"", screen);
        Assert.Contains("CrossServerWindowGuessReward", screen);
        // The trailing space keeps the longer CrossServerWindowGuessReward name from matching the
        // guess window's name.
        Assert.DoesNotContain("CrossServerWindowGuess ", screen);
    }

    [Fact]
    public void NoRankLeavesTheClaimButtonOff()
    {
        Knockout("1/3");
        // Rank 0 gives the "no rank" label, and even a selected box leaves the claim button off
        // and shows no arrow.
        KnockoutReward("0", "0");
        Start(0);

        string screen = Run("open CrossServerWindowFinal", "wait 0.5", "click CrossServerWindowFinal/ButtonRankReward", "wait 0.3",
            "click CrossServerWindowRankReward/ButtonBox16", "show CrossServerWindowRankReward");
        Assert.Contains("myRankLabel label=\"My rank: [ff8c00]no rank\"", screen);
        Assert.Contains("ButtonReceiveReward [button off]", screen);
        Assert.DoesNotContain("Arrow", screen);
    }
}

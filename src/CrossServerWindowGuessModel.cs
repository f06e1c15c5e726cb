/*
 * Runs the bet dialog for one player in a cross-server guess group and sends the chosen bet tier
 * to the server. The Normal tier is free. The Advance tier costs cost1. The Top tier costs cost2
 * and needs VIP grade 2 or more with unexpired VIP time. buttonEventBase builds the request and
 * records the tier's price in currentCost, and Event_NetMessage deducts that price only when the
 * guess reply arrives. The same handlers also run the buy-then-use chains for VIP items, which are
 * started by DIALOG_YES messages in DoEvent and finished by their numbered replies. Each request
 * first clears the shared network queue, so only the latest request is pending.
 */
using System;
using System.Security.Cryptography;

using UnityEngine;

using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class CrossServerWindowGuessModel : NGUI_windowBase {

    /// <summary>
    /// Id of the player being bet on, sent as the second par[] of each guess request.
    /// </summary>
    private string userID;
    private string groupID;

    private string reward;

    private int cost1;
    private int cost2;

    /// <summary>
    /// Price of the bet in flight, set when a guess request is sent and read when its reply
    /// arrives.
    /// </summary>
    private int currentCost;

    public GameObject RewardDescription;
    public UILabel rewardDescriptionLabel;
    public UILabel costLabel1;
    public UILabel costLabel2;

    /// <summary>
    /// Item count, kept as a string, used by the VIP chains for follow-up requests and messages.
    /// The buy dialogs reset it to "1".
    /// </summary>
    public string amount;
    public string lastLineText;
    public string vip_tooID;

    /// <summary>
    /// type 1 picks user_a and any other value picks user_b. The group id is read from a static on
    /// CrossServerWindowGuess, so that value must be set before Init is called.
    /// </summary>
    public void Init(GroupInfoInGuess aGroup, int type)
    {
        if (type == 1)
        {
            userID = aGroup.user_a.new_id;
        }
        else
        {
            userID = aGroup.user_b.new_id;
        }
        groupID = CrossServerWindowGuess.CurrentGuessGroupID;

        // The cost strings are parsed by GetValue and cast to int, so a fractional value is
        // truncated. The labels still show the raw strings.
        cost1 = (int)PVZ_XML_manager.GetValue(aGroup.cost1);
        cost2 = (int)PVZ_XML_manager.GetValue(aGroup.cost2);

        reward = aGroup.reward;
        // The reward string is parsed into a tool id to look up the name and description shown in
        // the reward panel.
        PVZ_Tool_info tz_reward = PVZ_Tool_manager.getToolInfoByID((int)PVZ_XML_manager.GetValue(reward));

        // NGUI colour tags give the name and the description different colours. The newline puts
        // them on separate lines.
        rewardDescriptionLabel.text = "[46EA0C]" + tz_reward.Get_name() + "\n";
        rewardDescriptionLabel.text += "[FFFFFF]" + tz_reward.Get_describe();

        costLabel1.text = aGroup.cost1;
        costLabel2.text = aGroup.cost2;
    }

    protected override void begin()
    {
        base.begin();

        // The reward panel starts hidden and is toggled by ShowRewardDescription and
        // HideRewardDescrition.
        RewardDescription.SetActive(false);
    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);

        if (gameObjName == "ButtonNormal")
        {
            // The third par[] selects the tier: 1 for Normal, 2 for Advance and 3 for Top. All
            // three use node id 12201 with description "guess", which is what Event_NetMessage
            // matches.
            string tmpURL = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=serverbattle&a=guess&par[]="
                + groupID + "&par[]=" + userID + "&par[]=1&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;

            PVZ_networkManager.CleanNetNodeList();
            PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, "guess", 12201, tmpURL));
            PVZ_networkManager.setFullScreentLoading(false);
            PVZ_networkManager.beginNetNodeList();

            // Normal is free, so the later deduction is changeMoney(-0, 0).
            currentCost = 0;
        }
        else if (gameObjName == "ButtonAdvance")
        {
            // The balance is checked locally before sending. If it is short, a banner is shown and
            // no request goes out.
            if (game_manager.Player.RMB < cost1)
            {
                game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@CrossServerFinalGuess11"));
                return;
            }

            string tmpURL = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=serverbattle&a=guess&par[]="
                + groupID + "&par[]=" + userID + "&par[]=2&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;

            PVZ_networkManager.CleanNetNodeList();
            PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, "guess", 12201, tmpURL));
            PVZ_networkManager.setFullScreentLoading(false);
            PVZ_networkManager.beginNetNodeList();

            currentCost = cost1;
        }
        else if (gameObjName == "ButtonTop")
        {
            // The debug print output for the Top tier lists VIP grade and VIP time.
            print(game_manager.Player.VIP_grade);
            print(game_manager.Player._VipTime);

            // The player counts as not VIP when the grade is below 1 or _VipTime is already
            // earlier than the current timestamp. In that case the prompt opens in mode 2, which
            // leads to buying VIP items.
            if (game_manager.Player.VIP_grade < 1 || game_manager.Player._VipTime - game_manager.GetTimeStamp() < 0)
            {
                print("Not VIP!");

                // This window is passed as father, so the prompt's VIP buy window is re-parented
                // to this window and its results come back to DoEvent and Event_NetMessage.
                CrossServerWindowGuessTop aWindow = NGUI_manager.openWindow("CrossServerWindowGuessTop", this).GetComponent<CrossServerWindowGuessTop>();
                aWindow.InitUI(2);
                return;
            }

            // A valid VIP of grade 1 gets prompt mode 1, which leads to the pay window.
            if (game_manager.Player.VIP_grade < 2)
            {
                print("Vip level is not enough!");

                CrossServerWindowGuessTop aWindow = NGUI_manager.openWindow("CrossServerWindowGuessTop", this).GetComponent<CrossServerWindowGuessTop>();
                aWindow.InitUI(1);
                return;
            }

            if (game_manager.Player.RMB < cost2)
            {
                game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@CrossServerFinalGuess11"));
                return;
            }

            string tmpURL = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=serverbattle&a=guess&par[]="
                + groupID + "&par[]=" + userID + "&par[]=3&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;

            PVZ_networkManager.CleanNetNodeList();
            PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, "guess", 12201, tmpURL));
            PVZ_networkManager.setFullScreentLoading(false);
            PVZ_networkManager.beginNetNodeList();

            currentCost = cost2;
        }
        else if (gameObjName == "ButtonClose")
        {
            // Closing this window reopens the main guess window.
            hideWindow();
            NGUI_manager.openWindow("CrossServerWindowGuess", null);
        }
    }

    public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
    {
        base.Event_NetMessage(netNode, state);

        // Replies that fail checkReturnData are dropped before any branch runs.
        if (!checkReturnData(netNode))
            return;

        if (netNode.ID == 12201 && netNode.description == "guess")
        {
            print(netNode.URL);
            print(netNode.netNode.text);

            // The price is deducted locally from the value saved when the request was sent. For
            // example, Advance with cost1 = 20 calls changeMoney(-20, 0).
            game_manager.changeMoney(-currentCost, 0);

            game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@CrossServerFinalGuess10"));

            hideWindow();

            // The window that opened this dialog is closed as well, and the guess screen is then
            // asked to refresh.
            fatherWindow.hideWindow();

            // 发送刷新竞猜界面请求
            CrossServerWindowFinal.SendRefreshRequest();
        }
            #region 购买vipMonth
        else if (netNode.ID == 111)
        {
            // Reply 111 comes from the shop purchase sent by the "buyVipMonth" dialog. It chains a
            // useOf request for item 499 with the stored amount, as node 223.
            string TmpURL = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=tool&a=useOf"
                        + "&tid=" + "499" + "&num=" + amount + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;

            PVZ_netNode_ctrl tmpNetNode = PVZ_networkManager.createNetNode(this, "ok_vip", 223, TmpURL);

            // The list id is reset before the queue is cleared and the new node is started, the
            // same order used for the other chained requests.
            PVZ_networkManager.netGroup.SetListID(-1);
            PVZ_networkManager.CleanNetNodeList();
            PVZ_networkManager.setFullScreentLoading(false);
            PVZ_networkManager.addNetNodeToList(tmpNetNode);
            PVZ_networkManager.beginNetNodeList();
        }
            //使用vipPeriod，服务器返回
        else if (netNode.ID == 221)
        {
            // Reply 221 comes from using items through the "vipPeriod" dialog. The new VIP end
            // time is stored. If that time lies in the future and the grade is 0, the grade is
            // raised to 1 so that active time never shows grade 0.
            PVZ_VipReturnClass amfData = PVZ_jsonManager.MapToBattleJsonVipReturnClass(netNode.netNode.text);
            game_manager.Player._VipTime = (int)PVZ_XML_manager.GetValue(amfData.append.vip_etime);
            if (game_manager.Player._VipTime - game_manager.GetTimeStamp() > 0 && game_manager.Player.VIP_grade == 0)
            {
                game_manager.Player.VIP_grade = 1;
            }
            NGUI_manager.playerTitle.changeVipImage();

            // The confirmation text combines the stored amount with a localized item name and is
            // shown in a message box over the father window.
            lastLineText = PVZ_XML_manager.getLanguageByName("@SellGoodsWindow130", amount,
                        PVZ_XML_manager.getLanguageByName("@IOS059"), null, null, null);
            NGUI_manager.openWindow("PVZ_messagebox_lineError", fatherWindow).GetComponent<PVZ_messagebox_errorLine>().startError(lastLineText);
        }
            //使用vipMonth，服务器返回
        else if (netNode.ID == 222)
        {
            // Reply 222 comes from the "vipMonth" dialog's useOf request. It updates VIP time and
            // grade the same way as 221 and uses a different item name in the message.
            PVZ_VipReturnClass amfData = PVZ_jsonManager.MapToBattleJsonVipReturnClass(netNode.netNode.text);
            game_manager.Player._VipTime = (int)PVZ_XML_manager.GetValue(amfData.append.vip_etime);
            if (game_manager.Player._VipTime - game_manager.GetTimeStamp() > 0 && game_manager.Player.VIP_grade == 0)
            {
                game_manager.Player.VIP_grade = 1;
            }
            NGUI_manager.playerTitle.changeVipImage();

            lastLineText = PVZ_XML_manager.getLanguageByName("@SellGoodsWindow130", amount,
                        PVZ_XML_manager.getLanguageByName("@IOS058"), null, null, null);
            NGUI_manager.openWindow("PVZ_messagebox_lineError", fatherWindow).GetComponent<PVZ_messagebox_errorLine>().startError(lastLineText);
        }
        else
        {
            // Reply 100 answers the "openBattleGird" request in DoEvent. It shows a banner, asks
            // for a profile update and stops.
            if (netNode.ID == 100)
            {
                game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@hunting017"));
                PVZ_playerProfile_ctrl.sendUpdateRequire(this);
                return;
            }

            else if (netNode.ID == 223)
            {
                // Reply 223 ends the buyVipMonth chain. It applies the VIP time and grade update
                // and then deducts 158, the same amount that DoEvent required before buying.
                PVZ_VipReturnClass amfData = PVZ_jsonManager.MapToBattleJsonVipReturnClass(netNode.netNode.text);
                game_manager.Player._VipTime = (int)PVZ_XML_manager.GetValue(amfData.append.vip_etime);
                if (game_manager.Player._VipTime - game_manager.GetTimeStamp() > 0 && game_manager.Player.VIP_grade == 0)
                {
                    game_manager.Player.VIP_grade = 1;
                }
                NGUI_manager.playerTitle.changeVipImage();
                game_manager.changeMoney(-158, 0);

                lastLineText = PVZ_XML_manager.getLanguageByName("@SellGoodsWindow130", amount,
                            PVZ_XML_manager.getLanguageByName("@IOS058"), null, null, null);
                NGUI_manager.openWindow("PVZ_messagebox_lineError", fatherWindow).GetComponent<PVZ_messagebox_errorLine>().startError(lastLineText);
            }

            else if (netNode.ID == 112)
            {
                // Reply 112 comes from the purchase sent by the "buyVipPeriod" dialog. It chains a
                // useOf request for item 500 as node 220.
                string TmpURL = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=tool&a=useOf"
                            + "&tid=" + "500" + "&num=" + amount + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;

                PVZ_netNode_ctrl tmpNetNode = PVZ_networkManager.createNetNode(this, "ok_vipMonth", 220, TmpURL);

                PVZ_networkManager.netGroup.SetListID(-1);
                PVZ_networkManager.CleanNetNodeList();
                PVZ_networkManager.setFullScreentLoading(false);
                PVZ_networkManager.addNetNodeToList(tmpNetNode);
                PVZ_networkManager.beginNetNodeList();
            }
                // use vipPeriod
            else if (netNode.ID == 220)
            {
                // Reply 220 ends the buyVipPeriod chain. It deducts 388, matching the balance
                // check in DoEvent, and reports with a banner instead of a message box.
                PVZ_VipReturnClass amfData = PVZ_jsonManager.MapToBattleJsonVipReturnClass(netNode.netNode.text);
                game_manager.Player._VipTime = (int)PVZ_XML_manager.GetValue(amfData.append.vip_etime);
                game_manager.changeMoney(-388, 0);
                if (game_manager.Player._VipTime - game_manager.GetTimeStamp() > 0 && game_manager.Player.VIP_grade == 0)
                {
                    game_manager.Player.VIP_grade = 1;
                }
                NGUI_manager.playerTitle.changeVipImage();

                lastLineText = PVZ_XML_manager.getLanguageByName("@SellGoodsWindow130", amount,
                            PVZ_XML_manager.getLanguageByName("@IOS059"), null, null, null);
                game_manager.CreateYellowBanner(lastLineText);
            }
        }
        #endregion
    }

    /// <summary>
    /// Only DIALOG_YES messages act here, and each is matched by activeID. "openBattleGird" returns
    /// early. The other checks are separate ifs with distinct ids, so at most one of them fires per
    /// message.
    /// </summary>
    public override void DoEvent(object sender, message EventMessage)
    {
        base.DoEvent(sender, EventMessage);

        if (EventMessage.activeID == "openBattleGird" && EventMessage.MessageType == message_type.DIALOG_YES)
        {
            //打开挖宝格子
            string TmpURL = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=cave&a=openGrid"
                            + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
            PVZ_netNode_ctrl tmpNetNode = PVZ_networkManager.createNetNode(this, "sureToOpenBattleGrid", 100, TmpURL);

            PVZ_networkManager.setFullScreentLoading(false);
            PVZ_networkManager.CleanNetNodeList();
            PVZ_networkManager.addNetNodeToList(tmpNetNode);
            PVZ_networkManager.beginNetNodeList();
            return;
        }

        if (EventMessage.MessageType == message_type.DIALOG_YES && EventMessage.activeID == "vipMonth")
        {
            // otherMsg carries the count chosen in the dialog. It is saved so that reply 222 can
            // put it in the confirmation text.
            amount = EventMessage.otherMsg;

            string TmpURL = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=tool&a=useOf"
                        + "&tid=" + "499" + "&num=" + EventMessage.otherMsg + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
            PVZ_netNode_ctrl tmpNetNode = PVZ_networkManager.createNetNode(this, "ok_vipMonth", 222, TmpURL);

            PVZ_networkManager.setFullScreentLoading(false);
            PVZ_networkManager.CleanNetNodeList();
            PVZ_networkManager.addNetNodeToList(tmpNetNode);
            PVZ_networkManager.beginNetNodeList();
        }

        if (EventMessage.MessageType == message_type.DIALOG_YES && EventMessage.activeID == "buyVipMonth")
        {
            // Buying needs at least 158 on balance, and reply 223 later deducts exactly this
            // amount. amount is then fixed at "1" for the follow-up requests, while the shop
            // request uses otherMsg as its count.
            if (game_manager.Player.RMB < 158)
            {
                lastLineText = PVZ_XML_manager.getLanguageByName("@window074");
                game_manager.CreateYellowBanner(lastLineText);
                return;
            }
            amount = "1";
            // The shop item id comes from the public vip_tooID field.
            string TmpURL = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=shop&a=buy"
                                    + "&id=" + vip_tooID + "&num=" + EventMessage.otherMsg + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
            PVZ_netNode_ctrl tmpNetNode = PVZ_networkManager.createNetNode(this, "ok_buyVipMonth", 111, TmpURL);

            PVZ_networkManager.setFullScreentLoading(false);
            PVZ_networkManager.CleanNetNodeList();
            PVZ_networkManager.addNetNodeToList(tmpNetNode);
            PVZ_networkManager.beginNetNodeList();
        }


        if (EventMessage.MessageType == message_type.DIALOG_YES && EventMessage.activeID == "vipPeriod")
        {
            // The same pattern as "vipMonth", but for item 500 and reply 221.
            amount = EventMessage.otherMsg;

            string TmpURL = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=tool&a=useOf"
                                    + "&tid=" + "500" + "&num=" + EventMessage.otherMsg + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
            PVZ_netNode_ctrl tmpNetNode = PVZ_networkManager.createNetNode(this, "ok_vipPeriod", 221, TmpURL);

            PVZ_networkManager.setFullScreentLoading(false);
            PVZ_networkManager.CleanNetNodeList();
            PVZ_networkManager.addNetNodeToList(tmpNetNode);
            PVZ_networkManager.beginNetNodeList();
        }


        if (EventMessage.MessageType == message_type.DIALOG_YES && EventMessage.activeID == "buyVipPeriod")
        {
            // Buying here needs at least 388, and reply 220 deducts that amount. A shortage here
            // shows a message box over the father window instead of a banner.
            if (game_manager.Player.RMB < 388)
            {
                lastLineText = PVZ_XML_manager.getLanguageByName("@window074");
                NGUI_manager.openWindow("PVZ_messagebox_lineError", fatherWindow).GetComponent<PVZ_messagebox_errorLine>().startError(lastLineText);
                return;
            }
            amount = "1";
            string TmpURL = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=shop&a=buy"
                                    + "&id=" + vip_tooID + "&num=" + EventMessage.otherMsg + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
            PVZ_netNode_ctrl tmpNetNode = PVZ_networkManager.createNetNode(this, "ok_buyVipMonth", 112, TmpURL);

            PVZ_networkManager.setFullScreentLoading(false);
            PVZ_networkManager.CleanNetNodeList();
            PVZ_networkManager.addNetNodeToList(tmpNetNode);
            PVZ_networkManager.beginNetNodeList();
        }

    }

    /// <summary>
    /// Shows the reward panel that Init filled and begin hid.
    /// </summary>
    public void ShowRewardDescription()
    {
        RewardDescription.SetActive(true);
    }

    public void HideRewardDescrition()
    {
        RewardDescription.SetActive(false);
    }

}

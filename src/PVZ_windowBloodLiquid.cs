/*
 * Lets the player pick one of three health liquids, then either use owned units on the blood pool
 * or buy more from the shop, through confirmation dialogs and server requests. A button press
 * stores the chosen tool ID. Dialog answers come back through DoEvent, keyed by the dialog's
 * activeID. Server replies come back through Event_NetMessage, keyed by net node ID and
 * description. The fields toolID_choosed, amount_use, amount_buy and shopInfo_choosed carry the
 * choice from one step to the next. The volume check reads static pool values that
 * PVZ_windowBloodPool fills in from its init reply.
 */
using UnityEngine;
using System;

public class PVZ_windowBloodLiquid : NGUI_windowBase
{
    /// <summary>
    /// Tool IDs of the three liquids. They are sent to the server as numbers and matched against
    /// shop p_id strings as text.
    /// </summary>
    public const int hpLiquidMiniID = 9001;

    public const int hpLiquidMediumID = 9002;

    public const int hpLiquidLargeID = 9003;

    /// <summary>
    /// Set by the last liquid button pressed and read by every later dialog and reply handler;
    /// defaults to the mini liquid.
    /// </summary>
    private int toolID_choosed = hpLiquidMiniID;

    /// <summary>
    /// Quantity from the BuyHowMuchBloodLiquid dialog, read again when the ID 451 buy reply arrives
    /// and reset to 0 after it.
    /// </summary>
    int amount_buy = 0;

    /// <summary>
    /// Quantity confirmed in the NoticeUsehpLiquid dialog; reused when the over-limit notice is
    /// confirmed and when the use reply removes tools from the warehouse.
    /// </summary>
    int amount_use = 0;

    /// <summary>
    /// Shop entry for the chosen liquid, found in the ID 19 reply; the buy URL and the price
    /// deduction both dereference it, and it is set back to null after the buy reply.
    /// </summary>
    PVZ_shopClass shopInfo_choosed = null;

    /// <summary>
    /// Expected to hold exactly three entries in mini, medium, large order.
    /// </summary>
    public UITexture[] tool_icons;

    /// <summary>
    /// Indexed 0 to 2 in the same mini, medium, large order as tool_icons.
    /// </summary>
    public UILabel[] tool_amounts;

    public override void DoEvent(object sender, message EventMessage)
    {
        base.DoEvent(sender, EventMessage);
        if(EventMessage.MessageType == message_type.DIALOG_YES && EventMessage.activeID == "NoticeUsehpLiquid")
        {
            // otherMsg carries the quantity picked in the dialog as text.
            amount_use = (int)PVZ_XML_manager.GetValue(EventMessage.otherMsg);
            // Within the pool's capacity the liquid is used at once; otherwise a second dialog
            // asks first.
            if (!IsOutVolumeLimit(toolID_choosed, amount_use))
			{
                UsehpLiquid(toolID_choosed, amount_use,this);
			}
			else
			{
				NoticeOutLimit(toolID_choosed,this);
			}
        }
        else if (EventMessage.MessageType == message_type.DIALOG_YES && EventMessage.activeID == "NoticeBuyhpLiquid")
        {
            // Answering yes to the buy prompt sends a store update request owned by this window.
            PVZ_wareStoreManager.SendupdateStoreRequie(this);
        }
        else if(EventMessage.MessageType == message_type.DIALOG_YES && EventMessage.activeID == "NoticeOutLimit")
        {           
            // Confirming the over-limit notice still uses the liquid, with the tool and amount
            // stored from the earlier dialog.
            PVZ_windowBloodLiquid.UsehpLiquid(this.toolID_choosed, this.amount_use,this);
        }
        else if (EventMessage.MessageType == message_type.DIALOG_YES && EventMessage.activeID == "BuyHowMuchBloodLiquid")
        {
            amount_buy = (int)PVZ_XML_manager.GetValue(EventMessage.otherMsg);
            // shopInfo_choosed must already be set by the ID 19 reply, because its id goes into
            // this URL; the reply returns under ID 451.
            string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?"
                + "m=shop&a=buy"
                + "&id=" + shopInfo_choosed.id
                + "&num=" + amount_buy
                + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
            PVZ_netNode_ctrl nn = PVZ_networkManager.createNetNode(this, "do_buyliquid", 451, url);
            PVZ_networkManager.setFullScreentLoading(false);
            // Queued nodes are cleared, so this buy request is the only one started.
            PVZ_networkManager.CleanNetNodeList();
            PVZ_networkManager.addNetNodeToList(nn);
            PVZ_networkManager.beginNetNodeList();
        }
    }

    protected override void begin()
    {
        base.begin();
        // With any other icon count the method returns before the amount labels are filled.
        if (tool_icons.Length != 3)
            return;
        int miniImageID = PVZ_Tool_manager.getImageID(hpLiquidMiniID);
        int mediumImageID = PVZ_Tool_manager.getImageID(hpLiquidMediumID);
        int largeImageID = PVZ_Tool_manager.getImageID(hpLiquidLargeID);
        tool_icons[0].mainTexture = Resources.Load(@"PVZ/texture/tool_ico/" + miniImageID.ToString()) as Texture;
        tool_icons[1].mainTexture = Resources.Load(@"PVZ/texture/tool_ico/" + mediumImageID.ToString()) as Texture;
        tool_icons[2].mainTexture = Resources.Load(@"PVZ/texture/tool_ico/" + largeImageID.ToString()) as Texture;
        RefreshLiquidAmountLabel();
    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        switch(gameObjName)
        {
            case @"00":
                toolID_choosed = hpLiquidMiniID;
                break;
            case @"01":
                toolID_choosed = hpLiquidMediumID;
                break;
            case @"02":
                toolID_choosed = hpLiquidLargeID;
                break;
        }
        if (gameObjName == @"00" || gameObjName == @"01" || gameObjName == @"02")
        {           
            // With none owned, the player is offered a purchase instead of a use dialog.
            if (GetToolAmount(toolID_choosed) <= 0)
            {
                this.NoticeBuyhpLiquid(toolID_choosed);
            }
            else
            {
                // The owned tool's name, amount and icon fill the use dialog, whose answer returns
                // as NoticeUsehpLiquid.
                PVZ_Tool_info t = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(toolID_choosed);
                Texture2D tb = Resources.Load(@"PVZ/texture/tool_ico/" + t.Get_img_id().ToString()) as Texture2D;
                PVZ_Window_msgItemOption msg = NGUI_manager.openWindow("PVZ_Window_msgItemOption", null).GetComponent<PVZ_Window_msgItemOption>();
                msg.SetFatherWindow(this);
                msg.initPanle(PVZ_XML_manager.getLanguageByName("@bloodPool_5", "1", t.Get_name(), string.Empty, string.Empty, string.Empty)
                     , t.Get_name()
                     , t.Get_amount()
                     , 1
                     , 1
                     , tb
                     , @"NoticeUsehpLiquid");
            }
			
        }        
    }

    /// <summary>
    /// Adds the chosen liquid's per-unit value times the amount to the current pool HP and reports
    /// whether the sum exceeds the maximum. Example: per-unit value 100, amount 3, pool 500, max
    /// 700 gives 800 &gt; 700, so true. An unknown tool ID adds 0. Both pool values stay 0 until
    /// the blood pool window has parsed an init reply.
    /// </summary>
    public static bool IsOutVolumeLimit(int toolID,int useAmount)
    {
        decimal totalValue = 0;

		int adder = 0;
		if (toolID == hpLiquidMiniID)
		{
			adder = PVZ_windowBloodPool.tool_small_value;
		}
		else if (toolID == hpLiquidMediumID)
		{
			adder = PVZ_windowBloodPool.tool_medium_value ;
		}
		else if (toolID == hpLiquidLargeID)
		{
			adder = PVZ_windowBloodPool.tool_large_value ;
		}

		// The product is computed in int before it is converted to decimal.
		totalValue = Convert.ToDecimal(adder * (useAmount)) + PVZ_windowBloodPool.hp_pool_now;

        // Reaching the maximum exactly still counts as within the limit.
        if ( totalValue > PVZ_windowBloodPool.hp_pool_max )
        {
            return true;
        }
		return false;
    }

    /// <summary>
    /// A tool missing from the warehouse counts as 0.
    /// </summary>
    private int GetToolAmount(int toolID)
    {
        PVZ_Tool_info t = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(toolID);
        if (t == null)
        {
            return 0;
        }
        return t.Get_amount();
    }

    private void NoticeBuyhpLiquid(int toolID)
    {
        // The tool catalog is used here rather than the warehouse, because the player may own none
        // of this liquid.
        PVZ_Tool_info t = PVZ_Tool_manager.getToolInfoByID(toolID);
        Texture2D tb = Resources.Load(@"PVZ/texture/tool_ico/" + t.Get_img_id().ToString()) as Texture2D;
        PVZ_Window_msgItemOption msg = NGUI_manager.openWindow(@"PVZ_Window_msgItemOption", null).GetComponent<PVZ_Window_msgItemOption>();
        msg.SetFatherWindow(this);
        msg.initPanle(PVZ_XML_manager.getLanguageByName("@bloodPool_4")
                     , t.Get_name()
                     , tb
                     , "NoticeBuyhpLiquid");
    }

    /// <summary>
    /// This method is static, so any window can pass itself as fatherwindow. The dialog's yes
    /// answer returns as NoticeOutLimit.
    /// </summary>
    public static void NoticeOutLimit(int toolID,NGUI_windowBase fatherwindow)
    {
        PVZ_Tool_info t = PVZ_Tool_manager.getToolInfoByID(toolID);
        Texture2D tb = Resources.Load(@"PVZ/texture/tool_ico/" + t.Get_img_id().ToString()) as Texture2D;
        PVZ_Window_msgItemOption msg = game_manager.Create_NGUI_Obj(@"PVZ_Window_msgItemOption").GetComponent<PVZ_Window_msgItemOption>();
        msg.SetFatherWindow(fatherwindow);
        msg.initPanle(PVZ_XML_manager.getLanguageByName("@bloodPool_6")
                        , t.Get_name()
                        , tb
                        , "NoticeOutLimit");
    }

    /// <summary>
    /// Shows each liquid's warehouse amount, or "0" when the tool is absent.
    /// </summary>
    private void RefreshLiquidAmountLabel()
    {
        PVZ_Tool_info miniTool = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(hpLiquidMiniID);
        PVZ_Tool_info mediumTool = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(hpLiquidMediumID);
        PVZ_Tool_info largeTool = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(hpLiquidLargeID);
        if(miniTool==null)
        {
            tool_amounts[0].text = "0";
        }
        else
        {
            tool_amounts[0].text = miniTool.Get_amount().ToString();
        }
        if (mediumTool == null)
        {
            tool_amounts[1].text = "0";
        }
        else
        {
            tool_amounts[1].text = mediumTool.Get_amount().ToString();
        }
        if (largeTool == null)
        {
            tool_amounts[2].text = "0";
        }
        else
        {
            tool_amounts[2].text = largeTool.Get_amount().ToString();
        }
    }

    /// <summary>
    /// Requests the server to add use_amount units of toolID to the pool, with fatherwindow as
    /// owner of the net node. The reply arrives as ID 2101 with description "usehpLiquid".
    /// </summary>
    public static void UsehpLiquid(int toolID,int use_amount,NGUI_windowBase fatherwindow)
    {
        string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=hppool&a=incrhppool&par[]=" + toolID + "&par[]=" + use_amount + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
        PVZ_networkManager.setFullScreentLoading(false);
        PVZ_networkManager.CleanNetNodeList();
        PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(fatherwindow, "usehpLiquid", 2101, url));
        PVZ_networkManager.beginNetNodeList();
    }

    public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
    {
        base.Event_NetMessage(netNode,state);
        // Replies that fail checkReturnData are dropped here.
        if(!checkReturnData(netNode))
        {
            return;
        }
        else
        {
            // ID 2101 is also used by the blood pool's state request, so the description tells the
            // two apart.
            if (netNode.ID == 2101 && netNode.description == @"usehpLiquid")
            {
                pvz_monobase.print(netNode.netNode.text);
                // The reply text is shown in the banner as the pool's new value.
                string hppool = netNode.netNode.text;
                game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName(@"@bloodPool_9", hppool, string.Empty, string.Empty, string.Empty, string.Empty));

                // The used amount is removed from the local warehouse only after the server
                // confirms.
                pvz_wareHouseManager.RemoveToolInfoFromToolWareHouseList(pvz_wareHouseManager.getToolByIDfromToolWareHouseList(toolID_choosed), amount_use);

                string bloodPoolUrl = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=hppool&a=init&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;

                // When the window that opened this one is the blood pool, it is asked to reload
                // through its own init handler so its display updates.
                PVZ_windowBloodPool newWindow = this.GetLastWindow() as PVZ_windowBloodPool;

                if (newWindow != null)
                {
                    PVZ_networkManager.setFullScreentLoading(false);
                    PVZ_networkManager.CleanNetNodeList();
                    PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(newWindow, "init", 2100, bloodPoolUrl));
                    PVZ_networkManager.beginNetNodeList();
                }

                this.RefreshLiquidAmountLabel();
            }
            else if (netNode.ID == 19)
            {
                pvz_monobase.print(netNode.netNode.text);
                PVZ_shopClass pvz_shop = PVZ_jsonManager.MapToBattleJsonShopClass(netNode.netNode.text);

                UnityEngine.Debug.LogError("toolID_choosed::" + toolID_choosed);

                //找出要购买的liquid的信息在shop里面

                for (int i = 0; i < pvz_shop.Count; i++)
                {
                    UnityEngine.Debug.LogError("id:" + pvz_shop[i].p_id);
                    // Only the first match is used, because the loop breaks after it.
                    if (pvz_shop[i].p_id == toolID_choosed.ToString())
                    {
                        shopInfo_choosed = pvz_shop[i];

                        UnityEngine.Debug.LogError("find ========" + toolID_choosed);

                        PVZ_Tool_info t = PVZ_Tool_manager.getToolInfoByID(toolID_choosed);
                        Texture2D tb = Resources.Load(@"PVZ/texture/tool_ico/" + t.Get_img_id().ToString()) as Texture2D;
                        PVZ_Window_msgItemOption msg = NGUI_manager.openWindow("PVZ_Window_msgItemOption", null).GetComponent<PVZ_Window_msgItemOption>();
                        msg.SetFatherWindow(this);
                        msg.initPanle(PVZ_XML_manager.getLanguageByName("@bloodPool_7", "1", t.Get_name(), string.Empty, string.Empty, string.Empty)
                             , t.Get_name()
                             , (int)PVZ_XML_manager.GetValue(shopInfo_choosed.num)
                             , 1
                             , 1
                             , tb
                             , @"BuyHowMuchBloodLiquid");
                        break;
                    }
                }
            }
            else if (netNode.ID == 451)
            {
                pvz_monobase.print(netNode.netNode.text);
                string json="";
                json=netNode.netNode.text;
                // Only a "success" status updates the warehouse and money.
                if(PVZ_jsonManager.getValueByKey(json,"status")== "success")
                {
                    game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@bloodPool_8", this.amount_buy.ToString(), PVZ_Tool_manager.getToolInfoByID(toolID_choosed).Get_name(), string.Empty, string.Empty, string.Empty));
                    pvz_wareHouseManager.addTool(toolID_choosed, amount_buy);
					this.RefreshLiquidAmountLabel();
                    // Money drops by unit price times quantity; price 20 and 3 units subtract 60.
                    game_manager.changeMoney(-(int)PVZ_XML_manager.GetValue(shopInfo_choosed.price) * amount_buy, 0);
                }
                else
                {
                    game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("error"));
                }
                // Both buy fields are reset whether or not the purchase succeeded.
                amount_buy = 0;
                shopInfo_choosed = null;
            }
        }

    }

}

/*
 * Drives a window that shows how many of the two VIP card tools the player holds, item 499 (month
 * card) and item 500 (period card), and lets the player use or buy them. buy_Init fills the
 * labels, counts and icons. buttonEventBase either opens a use dialog for a card in the warehouse
 * or asks for store data when none is held. Dialog confirmations arrive in DoEvent, which sends a
 * use or buy request tagged with a numeric node ID that Event_NetMessage matches on reply, and a
 * successful buy chains into a use request. The amount field carries the chosen quantity from
 * DoEvent to the reply handlers, and vip_tooID carries the shop item id from the store reply to
 * the buy request.
 */
using UnityEngine;

/// <summary>
/// fatherWindow, hideWindow and checkReturnData, used below, are inherited members, since none of
/// them is declared in this class.
/// </summary>
public class PVZ_windowVipBuy : NGUI_windowBase {

	public UILabel	labelXinxi;			//ui label
	public UITexture	ico_UItexture_01;	//monthVipIcon
	public UITexture	ico_UItexture_02;	//peroidVipIcon
	public UILabel	labelName_01;		//monthVipName
	public UILabel	labelName_02;		//peroidVipname
	public UILabel	labelNum_01;		//monthVipNum
	public UILabel	labelNum_02;		//peroidVipNum
	/// <summary>
	/// Quantity string that DoEvent sets before each request and the reply handlers read back. Use
	/// requests set it from the dialog's otherMsg, and buys set it to "1".
	/// </summary>
	string amount = string.Empty;
	/// <summary>
	/// Static flag that only the month-card button sets to 1, just before a store request; nothing
	/// in this class reads it.
	/// </summary>
	public static int test = 0;
	/// <summary>
	/// Store entry last matched in a store reply; its id becomes vip_tooID.
	/// </summary>
	public PVZ_shopClass shop;
	/// <summary>
	/// Set to 499 or 500 by the card buttons; the ID 19 handler turns it into the argument passed
	/// to shop.name.
	/// </summary>
	public int buytoolID;
	[HideInInspector]
	public bool NeedShowPlantChoose;
	[HideInInspector]
	public int InWhichBattle=0;
	[HideInInspector]
	public PVZ_Cave_info caveInfo;
	[HideInInspector]
	public WorldDungeonsCaveClass dungeon;
	private string lastLineText;
	/// <summary>
	/// Shop item id saved when a store reply matches a card; both buy URLs embed it, so it stays
	/// null, adding nothing to the URL, until such a reply has arrived.
	/// </summary>
	private string vip_tooID;
	
	//将已有的vip信息传进UI改动信息，避免再行联网获取 游戏内道具499-->monthNum ，500-->periodNum
	private int vipMonthNum;
	private int vipPeroidNum;

	/// <summary>
	/// Must run before the buttons are used: it sets the localized texts and records each card's
	/// count so the use replies can decrement it. A null tool shows "0" and leaves the stored count
	/// unchanged, which is 0 on a fresh window.
	/// </summary>
	public void buy_Init(PVZ_Tool_info tz_01, PVZ_Tool_info tz_02)
	{
		labelXinxi.text= PVZ_XML_manager.getLanguageByName("@IOS089");
		labelName_01.text= PVZ_XML_manager.getLanguageByName("@IOS090");
		labelName_02.text=PVZ_XML_manager.getLanguageByName("@IOS091");
		
		if(tz_01 == null)
		{
			labelNum_01.text="0";
		}else
		{
			labelNum_01.text=tz_01.Get_amount ().ToString();
			vipMonthNum = tz_01.Get_amount();
		}
		
		if(tz_02==null)
		{
			labelNum_02.text="0";
		}else
		{
			labelNum_02.text=tz_02.Get_amount ().ToString();
			vipPeroidNum = tz_02.Get_amount();
		}
		
		// Each icon gets its own material copy, so setting mainTexture does not change the
		// material the texture was sharing.
		ico_UItexture_01.material = new Material(ico_UItexture_01.material);
		ico_UItexture_01.material.mainTexture = Resources.Load("PVZ/texture/tool_ico/338") as Texture2D;
		ico_UItexture_02.material = new Material(ico_UItexture_02.material);
		ico_UItexture_02.material.mainTexture = Resources.Load("PVZ/texture/tool_ico/339") as Texture2D;
	}
	
	/// <summary>
	/// Writes both counts to the labels and skips any label that is missing; the callers store the
	/// same new values in the fields afterwards.
	/// </summary>
	private void UpdateWindow(int monthNum, int peroidNum)
	{
		if(labelNum_01 != null)
		{
			labelNum_01.text=monthNum.ToString();
		}
		if(labelNum_02 != null)
		{
			labelNum_02.text=peroidNum.ToString();
		}
	}
	
	
	public override void DoEvent (object sender,message EventMessage)
	{
		base.DoEvent (sender, EventMessage);
		
		// Use month card: otherMsg is the quantity, and the useOf request for tool 499 replies
		// under node ID 222.
		if(EventMessage.MessageType == message_type.DIALOG_YES && EventMessage.activeID == "vipMonth")		//使用月卡
		{
			amount = EventMessage.otherMsg;
			string url=PVZ_networkManager.ServerPath+"/pvz/index.php/amf/api?m=tool&a=useOf&tid="+499+"&num="+EventMessage.otherMsg+"&pvz_ios_cookie="+PVZ_networkManager.PVZ_Cookie;
			PVZ_netNode_ctrl node=PVZ_networkManager.createNetNode(this,"ok_vipMonth",222,url);
			PVZ_networkManager.setFullScreentLoading(false);
			
			// Clears the node list and queues this node alone before starting, so earlier queued
			// nodes are not sent with it.
			PVZ_networkManager.CleanNetNodeList();
			PVZ_networkManager.addNetNodeToList(node);	
			PVZ_networkManager.beginNetNodeList();
			
			return ;
		}
		
		if(EventMessage.MessageType == message_type.DIALOG_YES && EventMessage.activeID == "buyVipMonth")		//购买月卡
		{
			// A buy needs Player.RMB of at least 158, the amount the ID 223 handler later deducts
			// with changeMoney. Below that a banner is shown and nothing is sent.
			if(game_manager.Player.RMB < 158)
			{
				lastLineText = PVZ_XML_manager.getLanguageByName("@window074");		//钻石不足
				game_manager.CreateYellowBanner(lastLineText);	
				return ;
			}
			
			// The buy URL takes num from otherMsg, but amount is set to "1", and that is the
			// quantity the follow-up use request in the ID 111 handler sends.
			amount = "1";
			// vip_tooID comes from an earlier store reply; this buy replies under node ID 111.
			string url=PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=shop&a=buy&id="+vip_tooID+"&num="+EventMessage.otherMsg+"&pvz_ios_cookie="+PVZ_networkManager.PVZ_Cookie;
			PVZ_netNode_ctrl node=PVZ_networkManager.createNetNode(this,"ok_buyVipMonth",111,url);
			PVZ_networkManager.setFullScreentLoading(false);
			
			PVZ_networkManager.CleanNetNodeList();
			PVZ_networkManager.addNetNodeToList(node);	
			PVZ_networkManager.beginNetNodeList();
			
			return ;
		}
	
		if(EventMessage.MessageType == message_type.DIALOG_YES && EventMessage.activeID == "vipPeriod")			//使用周月卡
		{
			// Use period card: otherMsg is the quantity, and the request for tool 500 replies
			// under ID 221.
			amount = EventMessage.otherMsg;

			string url=PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=tool&a=useOf&tid="+500+"&num="+EventMessage.otherMsg+"&pvz_ios_cookie="+PVZ_networkManager.PVZ_Cookie;
			PVZ_netNode_ctrl node=PVZ_networkManager.createNetNode(this,"ok_vipPeriod",221,url);
			PVZ_networkManager.setFullScreentLoading(false);
			
			PVZ_networkManager.CleanNetNodeList();
			PVZ_networkManager.addNetNodeToList(node);	
			PVZ_networkManager.beginNetNodeList();
		
			return ;
		}
	
		if(EventMessage.MessageType == message_type.DIALOG_YES && EventMessage.activeID == "buyVipPeriod")		//购买周月卡
		{
			// Period-card buy: needs at least 388, the amount the ID 220 handler deducts; the
			// reply comes under ID 112.
			if(game_manager.Player.RMB < 388)
			{
				lastLineText = PVZ_XML_manager.getLanguageByName("@window074");		//钻石不足
				game_manager.CreateYellowBanner(lastLineText);	
				return ;
			}
			
			amount = "1";
			string url=PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=shop&a=buy&id="+vip_tooID+"&num="+EventMessage.otherMsg+"&pvz_ios_cookie="+PVZ_networkManager.PVZ_Cookie;
			PVZ_netNode_ctrl node=PVZ_networkManager.createNetNode(this,"ok_buyVipPeriod",112,url);
			PVZ_networkManager.setFullScreentLoading(false);
			
			PVZ_networkManager.CleanNetNodeList();
			PVZ_networkManager.addNetNodeToList(node);	
			PVZ_networkManager.beginNetNodeList();
			
			return ;
		}
	}

	/// <summary>
	/// Routes clicks by GameObject name after the base handling runs; any other name does nothing
	/// more here.
	/// </summary>
	public override void buttonEventBase (string gameObjName)
	{
		
		base.buttonEventBase (gameObjName);
		
		if(gameObjName == "wuPinButton_1")
		{
			// When a month card is held, the use dialog opens with activeID "vipMonth", which
			// DoEvent matches on confirmation. When none is held, store data is requested so the
			// card can be bought instead.
			PVZ_Tool_info tz = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(499);
			this.buytoolID=499;
			if(tz == null)						//用完-->跳转到商店，否则下面打开tool_window
			{
				test=1; // 审核
				PVZ_wareStoreManager.SendupdateStoreRequie(this);
				return ;
			}
			
			GameObject obj = NGUI_manager.openWindow("PVZ_Window_msgItemOption");
			PVZ_Window_msgItemOption	itemOption = obj.GetComponent<PVZ_Window_msgItemOption>();	//使用道具界面SHOP_ITEM_WINDOW
			itemOption.SetFatherWindow(this);
			itemOption.initPanle(PVZ_XML_manager.getLanguageByName("@window122",
				"1",tz.Get_name(),null,null,null),
				string.Empty,
				tz.Get_amount(),
				1,1, 
				ico_UItexture_01.material.mainTexture as Texture2D,"vipMonth");
			itemOption.text_var_name = tz.Get_name();
		}else if(gameObjName == "wuPinButton_2")
		{
			// Same as the month button, but for tool 500 with activeID "vipPeriod", and the flag
			// test is left untouched.
			PVZ_Tool_info tz = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(500);
			this.buytoolID=500;
			if(tz == null)						//用完-->跳转到商店，否则下面打开tool_window
			{
				PVZ_wareStoreManager.SendupdateStoreRequie2(this);
				return ;
			}
			
			GameObject obj = NGUI_manager.openWindow("PVZ_Window_msgItemOption");
			PVZ_Window_msgItemOption	itemOption = obj.GetComponent<PVZ_Window_msgItemOption>();	//使用道具界面SHOP_ITEM_WINDOW
			itemOption.SetFatherWindow(this);
			itemOption.initPanle(PVZ_XML_manager.getLanguageByName("@window122",
				"1",tz.Get_name(),null,null,null),
				string.Empty,
				tz.Get_amount(),
				1,1, 
				ico_UItexture_02.material.mainTexture as Texture2D,"vipPeriod");
			itemOption.text_var_name = tz.Get_name();
		}else if(gameObjName == "close")
		{
			// Closing from a battle setup reopens plant choose in the matching mode with caveInfo,
			// then hides this window.
			switch(InWhichBattle)
			{
				case 1:
					PVZ_windowPlantChoose plantChoose = NGUI_manager.openWindow("PVZ_plantChoose").GetComponent<PVZ_windowPlantChoose>();
					plantChoose.inActivityDungeon = true;
					// Only case 1 also returns to the activity dungeon screens, and only when
					// either of their instances exists, before initUI.
					if(WindowActivityDungeonsChapter.Instance!=null ||WindowActivityDungeonsGate.Instance!=null )
						PVZ_battlemanager.returnToActivityDungeons();
					plantChoose.initUI(caveInfo);
					hideWindow();
				break;
				
				case 2:
					PVZ_windowPlantChoose plantChoose2 = NGUI_manager.openWindow("PVZ_plantChoose").GetComponent<PVZ_windowPlantChoose>();
					plantChoose2.inCave = true;
					plantChoose2.initUI(caveInfo);
					hideWindow();
				break;
				case 3:
					PVZ_windowPlantChoose plantChoose3 = NGUI_manager.openWindow("PVZ_plantChoose").GetComponent<PVZ_windowPlantChoose>();
					plantChoose3.inStoneDungeons = true;
					plantChoose3.initUI(caveInfo);
					hideWindow();
				break;
				case 4:
					PVZ_windowPlantChoose plantChoose4 = NGUI_manager.openWindow("PVZ_plantChoose").GetComponent<PVZ_windowPlantChoose>();
					// Only the world dungeon mode also hands over dungeon.
					plantChoose4.InWorldDungeons = true;
					plantChoose4.dungeon = dungeon;
					plantChoose4.initUI(caveInfo);
					hideWindow();
				break;
			}
		}
		
	}
	
	
	/// <summary>
	/// Handles each network reply routed to this window, stopping at once when checkReturnData
	/// fails. ID 19 is tested on its own, while the other IDs form a single if/else chain, so an ID
	/// 19 reply then passes through that chain without matching.
	/// </summary>
	public override void Event_NetMessage (PVZ_netNode_ctrl netNode, net_state state)
	{		
		if(!checkReturnData(netNode))
			return;
		
		// Store data for the month card: the list is scanned for p_id "499", and the first match
		// opens the buy dialog with activeID "buyVipMonth" and returns.
		if(netNode.ID == 19 && netNode.GetFather() == this)
	    {
			PVZ_shopClass shopClass = null;
			// A parse exception or a null result logs a message and leaves the window as it is.
			try
			{
				shopClass = PVZ_jsonManager.MapToBattleJsonShopClass(netNode.netNode.text);
			}
			catch
			{
				pvz_monobase.print("MapToBattleJsonShopClass error");
				return ;
			}
			if(shopClass == null)
			{
				pvz_monobase.print("error :no shop data ");
				return ;
			}
			for(int i=0;i<shopClass.Count;i++)
			{
				PVZ_shopClass shopClass_1=shopClass[i];
				if(shopClass_1.p_id == "499")
				{   
					shop=shopClass_1;
					GameObject obj = NGUI_manager.openWindow("PVZ_Window_msgItemOption");
					PVZ_Window_msgItemOption	itemOption = obj.GetComponent<PVZ_Window_msgItemOption>();	//使用道具界面SHOP_ITEM_WINDOW
					itemOption.SetFatherWindow(this);
					itemOption.initPanle(PVZ_XML_manager.getLanguageByName("@BackPanelWindow132",
								shop.price,
								shop.name(((int)PVZ_XML_manager.GetValue(this.buytoolID.ToString()))),
								null,null,null),
								" ",
								ico_UItexture_01.material.mainTexture as Texture2D,
								"buyVipMonth");
					// Copies the shop id to the parent window when it is one of these six types.
					// Because GetType equality is used, a subclass of any of them is not matched.
					if(this.fatherWindow.GetType ()==typeof(PVZ_VipWindows))
					{
						PVZ_VipWindows tmpShop=(this.fatherWindow as PVZ_VipWindows);
						tmpShop.toolID=shop.id;
					}
					if(this.fatherWindow.GetType ()==typeof(PVZ_windowPlantChoose))
					{
						PVZ_windowPlantChoose tmpShop=(this.fatherWindow as PVZ_windowPlantChoose);
						tmpShop.vip_tooID = shop.id;
					}
					if(this.fatherWindow.GetType ()==typeof(PVZ_window_garden))
					{
						PVZ_window_garden tmpShop=(this.fatherWindow as PVZ_window_garden);
						tmpShop.vip_tooID = shop.id;
					}
					if(this.fatherWindow.GetType ()==typeof(PVZ_store_TagWindowVip))
					{
						PVZ_store_TagWindowVip tmpShop=(this.fatherWindow as PVZ_store_TagWindowVip);
						tmpShop.vip_tooID = shop.id;
					}
					if(this.fatherWindow.GetType()==typeof(CrossServerWindowGuessModel))
					{
						CrossServerWindowGuessModel tmpShop=(this.fatherWindow as CrossServerWindowGuessModel);
						tmpShop.vip_tooID=shop.id;
					}
					//新增由水晶矿界面打开的vip界面上 月卡 和 另一个 的处理
					if(this.fatherWindow.GetType()==typeof(PVZ_jewelMineTitle))
					{
						PVZ_jewelMineTitle tmpShop=(this.fatherWindow as PVZ_jewelMineTitle);
						tmpShop.vip_tooID=shop.id;
					}
					
					// Kept here as well, because DoEvent builds the buy URL from this field.
					vip_tooID = shop.id;
					return ;
				}
			}
			
			 
			// When no entry matches, an error box opens on the parent window and this window
			// hides.
			string str_1 = PVZ_XML_manager.getLanguageByName("wu vipmai");
			GameObject obj_1 = NGUI_manager.openWindow("PVZ_messagebox_lineError",this.fatherWindow);
				PVZ_messagebox_errorLine err_1 = obj_1.GetComponent<PVZ_messagebox_errorLine>();
				err_1.startError(str_1);
				hideWindow();
	    }

		// Period-card counterpart: it scans for p_id "500" and opens "buyVipPeriod", and only
		// replies whose father is this window are handled.
		if(netNode.ID == 23)
		{
			if(netNode.GetFather() == this)
		    {
				PVZ_shopClass shopClass = null;
				try
				{
					shopClass = PVZ_jsonManager.MapToBattleJsonShopClass(netNode.netNode.text);
				}
				catch
				{
					pvz_monobase.print("MapToBattleJsonShopClass error");
					return ;
				}
				if(shopClass == null)
				{
					pvz_monobase.print("error :no shop data ");
					return ;
				}
				for(int i=0;i<shopClass.Count;i++)
				{
					PVZ_shopClass shopClass_1=shopClass[i];
					if(shopClass_1.p_id == "500")
					{   
						shop=shopClass_1;
						GameObject obj = NGUI_manager.openWindow("PVZ_Window_msgItemOption");
						PVZ_Window_msgItemOption	itemOption = obj.GetComponent<PVZ_Window_msgItemOption>();	//使用道具界面SHOP_ITEM_WINDOW
						itemOption.SetFatherWindow(this);
						itemOption.initPanle(PVZ_XML_manager.getLanguageByName("@BackPanelWindow132",
									shop.price,
									shop.name(((int)PVZ_XML_manager.GetValue("500"))),
									null,null,null),
									" ",
									ico_UItexture_02.material.mainTexture as Texture2D,
									"buyVipPeriod");
						if(this.fatherWindow.GetType ()==typeof(PVZ_VipWindows))
						{
							PVZ_VipWindows tmpShop=(this.fatherWindow as PVZ_VipWindows);
							tmpShop.toolID=shop.id;
						}
						if(this.fatherWindow.GetType ()==typeof(PVZ_windowPlantChoose))
						{
							PVZ_windowPlantChoose tmpShop=(this.fatherWindow as PVZ_windowPlantChoose);
							tmpShop.vip_tooID = shop.id;
						}
						if(this.fatherWindow.GetType ()==typeof(PVZ_window_garden))
						{
							PVZ_window_garden tmpShop=(this.fatherWindow as PVZ_window_garden);
							tmpShop.vip_tooID = shop.id;
						}
						if(this.fatherWindow.GetType ()==typeof(PVZ_store_TagWindowVip))
						{
							PVZ_store_TagWindowVip tmpShop=(this.fatherWindow as PVZ_store_TagWindowVip);
							tmpShop.vip_tooID = shop.id;
						}
						if(this.fatherWindow.GetType()==typeof(CrossServerWindowGuessModel))
						{
							CrossServerWindowGuessModel tmpShop=(this.fatherWindow as CrossServerWindowGuessModel);
							tmpShop.vip_tooID=shop.id;
						}
						if(this.fatherWindow.GetType()==typeof(PVZ_jewelMineTitle))
						{
							PVZ_jewelMineTitle tmpShop=(this.fatherWindow as PVZ_jewelMineTitle);
							tmpShop.vip_tooID=shop.id;
						}

						vip_tooID = shop.id;
						
						return ;
					}
				}
				
				string str_1 = PVZ_XML_manager.getLanguageByName("wu vipmaijidu");
				GameObject obj_1 = NGUI_manager.openWindow("PVZ_messagebox_lineError",this.fatherWindow);
					PVZ_messagebox_errorLine err_1 = obj_1.GetComponent<PVZ_messagebox_errorLine>();
					err_1.startError(str_1);
					hideWindow();
			}
		}
		else if(netNode.ID == 221)		//使用周月卡
		{
			if(!checkReturnData(netNode))
				return;
			
			// Use reply: the VIP end time is taken from vip_etime. Grade 0 becomes 1 only while
			// that end time is still ahead of GetTimeStamp, and any other grade is kept.
			PVZ_VipReturnClass vip_info= PVZ_jsonManager.MapToBattleJsonVipReturnClass(netNode.netNode.text);
			game_manager.Player._VipTime = (int)PVZ_XML_manager.GetValue(vip_info.append.vip_etime);
			if(game_manager.Player._VipTime-game_manager.GetTimeStamp () >0 && game_manager.Player.VIP_grade==0)
			{
				game_manager.Player.VIP_grade=1;
			}
			NGUI_manager.playerTitle.changeVipImage();
			
			lastLineText = PVZ_XML_manager.getLanguageByName("@SellGoodsWindow130",
				amount,
				PVZ_XML_manager.getLanguageByName("@IOS059"),null,null,null);
			game_manager.CreateYellowBanner(lastLineText);
			
			// Subtracts the used quantity from the period count. For example, vipPeroidNum 3 with
			// amount "2" shows 1 and stores 1. int.Parse throws if amount is not a whole number.
			UpdateWindow(vipMonthNum, vipPeroidNum-int.Parse(amount));
			vipPeroidNum = vipPeroidNum-int.Parse(amount);
		}else if(netNode.ID == 222)		//使用月卡
		{

			if(!checkReturnData(netNode))
				return;
			
			PVZ_VipReturnClass vip_info= PVZ_jsonManager.MapToBattleJsonVipReturnClass(netNode.netNode.text);
			game_manager.Player._VipTime = (int)PVZ_XML_manager.GetValue(vip_info.append.vip_etime);
			if(game_manager.Player._VipTime-game_manager.GetTimeStamp () >0 && game_manager.Player.VIP_grade==0)
			{
				game_manager.Player.VIP_grade=1;
			}
			NGUI_manager.playerTitle.changeVipImage();
			
			
			lastLineText = PVZ_XML_manager.getLanguageByName("@SellGoodsWindow130",
				amount,
				PVZ_XML_manager.getLanguageByName("@IOS058"),null,null,null);
			game_manager.CreateYellowBanner(lastLineText);
			
			

			// Same decrement for the month count. For example, 5 with amount "1" leaves 4.
			UpdateWindow(vipMonthNum-int.Parse(amount), vipPeroidNum);
			vipMonthNum = vipMonthNum-int.Parse(amount);
		}else if(netNode.ID == 111)			//购买月卡
		{
			
			// Buy succeeded: a use request for tool 499 with the stored amount follows and replies
			// under ID 223.
			Debug.LogError("send 111------------------>ok_vip__");
			//购买成功---> 使用月卡
			string url=PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=tool&a=useOf&tid="+499+"&num="+amount+"&pvz_ios_cookie="+PVZ_networkManager.PVZ_Cookie;
			PVZ_netNode_ctrl node=PVZ_networkManager.createNetNode(this,"ok_vip__",223,url);
			// Sets the network group's list ID to -1 before clearing and queuing, which the
			// requests sent from DoEvent do not do.
			PVZ_networkManager.netGroup.SetListID(-1);
			PVZ_networkManager.CleanNetNodeList();
			PVZ_networkManager.setFullScreentLoading(false);
			PVZ_networkManager.addNetNodeToList(node);	
			PVZ_networkManager.beginNetNodeList();
			Debug.LogError("net count000000000000000000000:::::::::::::::" + PVZ_networkManager.netGroup.netNodeList.Count);
		}else if(netNode.ID == 112)			//购买周月卡
		{
			// Period-card counterpart: the use request for tool 500 replies under ID 220.
			string url=PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=tool&a=useOf&tid="+500+"&num="+amount+"&pvz_ios_cookie="+PVZ_networkManager.PVZ_Cookie;
			PVZ_netNode_ctrl node=PVZ_networkManager.createNetNode(this,"ok_vipMonth",220,url);
			PVZ_networkManager.netGroup.SetListID(-1);
			PVZ_networkManager.CleanNetNodeList();
			PVZ_networkManager.setFullScreentLoading(false);
			PVZ_networkManager.addNetNodeToList(node);	
			PVZ_networkManager.beginNetNodeList();
		}else if(netNode.ID == 223)		//购买月卡-->使用月卡(并完成UI的跳转显示功能)
		{			if(!checkReturnData(netNode))
				return;
			
			PVZ_VipReturnClass vip_info= PVZ_jsonManager.MapToBattleJsonVipReturnClass(netNode.netNode.text);
			game_manager.Player._VipTime = (int)PVZ_XML_manager.GetValue(vip_info.append.vip_etime);
			
			if(game_manager.Player._VipTime-game_manager.GetTimeStamp () >0 && game_manager.Player.VIP_grade==0)
			{
				game_manager.Player.VIP_grade=1; 
			}
			NGUI_manager.playerTitle.changeVipImage();	
			
			// Deducts locally the 158 that DoEvent checked, after the use reply; on this path the
			// window's count labels stay unchanged.
			game_manager.changeMoney(-158, 0);
			lastLineText = PVZ_XML_manager.getLanguageByName("@SellGoodsWindow130",
				amount,
				PVZ_XML_manager.getLanguageByName("@IOS058"),null,null,null);
			game_manager.CreateYellowBanner(lastLineText);
			
		}else if(netNode.ID == 220)			//购买周月卡-->使用周月卡（并完成UI的跳转显示功能）
		{

			if(!checkReturnData(netNode))
				return;
			
			PVZ_VipReturnClass vip_info= PVZ_jsonManager.MapToBattleJsonVipReturnClass(netNode.netNode.text);
			game_manager.Player._VipTime = (int)PVZ_XML_manager.GetValue(vip_info.append.vip_etime);
			
			// Deducts the 388 that DoEvent checked; here the deduction comes before the grade
			// check rather than after it.
			game_manager.changeMoney(-388, 0);
			if(game_manager.Player._VipTime-game_manager.GetTimeStamp () >0 && game_manager.Player.VIP_grade==0)
			{
				game_manager.Player.VIP_grade=1;
			}
			NGUI_manager.playerTitle.changeVipImage();	
			
			lastLineText = PVZ_XML_manager.getLanguageByName("@SellGoodsWindow130",amount, PVZ_XML_manager.getLanguageByName("@IOS059"), null, null, null);
			game_manager.CreateYellowBanner(lastLineText);
		}
	}
}

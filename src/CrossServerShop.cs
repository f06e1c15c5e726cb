/* 叉服王座 | 礼券商城 */
// 叉服王座-礼券商城界面[23]
using UnityEngine;

/// <summary>
/// Cross-server shop window. An item click stores the chosen good here and opens a quantity dialog.
/// DIALOG_YES sends buy request 12005, and its reply updates the shown balance and sends goods
/// reload 12015.
/// </summary>
public class CrossServerShop : NGUI_windowBase {
	/* 商店界面 */
	
	[HideInInspector]
	public NGUI_windowBase tapWindowObj;
	[HideInInspector]
	public CrossServerShopJson shopJson;
	
	/// <summary>
	/// These fields are written by CrossServerShopBOXItem.DoClickEvent before the dialog opens. The
	/// request uses tooID, and the reply handler reads the price, quantity and name.
	/// </summary>
	[HideInInspector]
	public string tooID ;
	[HideInInspector]
	public string _toolName ;
	[HideInInspector]
	public string _buyToolNum ;
	[HideInInspector]
	public string _toolPrice ;
	[HideInInspector]
	public int _itemNum ;
	
	public CrossServerShopBOX contentBase ;
	// NGUI
	public UILabel labelHaveNum;
	
	
	/// <summary>
	/// The box and each item read the goods list through this getter.
	/// </summary>
	public CrossServerShopJson getShopJson() {
		return shopJson;
	}
	
	/// <summary>
	/// A null list leaves the window unfilled.
	/// </summary>
	public void setMode(CrossServerShopJson mode) {
		/* 设置商店资料 */
		shopJson = mode ;
		if (shopJson == null) {
			return ;
		}
		ShowUI();
		ShowNum(0);
	}
	
	private void ShowUI() {
		contentBase.init(shopJson.Count);
	}
	
	/// <summary>
	/// Reads tool 850 from the warehouse, subtracts pay from its local amount and shows the result.
	/// With pay 0, it only refreshes the label. If the tool is not held, the label shows "0".
	/// </summary>
	private void ShowNum(int pay) {
		PVZ_Tool_info nowTool = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(850) ;
		if (nowTool != null) {
			nowTool.Set_amount(nowTool.Get_amount() - pay);
			labelHaveNum.text = nowTool.Get_amount().ToString();
		} else {
			labelHaveNum.text = "0";
		}
	}
	
	
	public override void DoDisable() {
		/* 关闭窗口 */
		base.DoDisable();
		game_manager.gameManager.cleanMemory();
	}
	
	public override void buttonEventBase(string gameObjName) {
		/* 点击后执行动作 */
		base.buttonEventBase(gameObjName);
		if (gameObjName == "Button_Next") {
			contentBase.moveDown();
		} else if (gameObjName == "Button_Pre") {
			contentBase.moveUp();
		}
	}
	
	public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state) {
		/* 网络通信返回消息 */
		if (netNode.ID == 12005 && netNode.description == "CrossServer_Buy") {
			/* 商店购买返回消息 */
			pvz_monobase.print(netNode.netNode.text);
			if (!checkReturnData(netNode)) {
				return;
			}
			// Both strings are parsed as numbers. Buying 3 at price 20 gives pay 60, which feeds
			// the banner and the balance deduction.
			int pay = (int)(PVZ_XML_manager.GetValue(_buyToolNum) * PVZ_XML_manager.GetValue(_toolPrice));
			string str = PVZ_XML_manager.getLanguageByName("@CrossServerShop02",pay.ToString() ,_buyToolNum,_toolName,null,null);
			game_manager.CreateYellowBanner(str);
			// The local deduction keeps the label in step without waiting for the warehouse to be
			// reloaded.
			ShowNum(pay);
			// 获取商店资料[12015]
			string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=shop&a=getmerchandises&type=8&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie ;
			PVZ_networkManager.CleanNetNodeList() ;
			PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, "shopUpdata", 12015, url));
			PVZ_networkManager.setFullScreentLoading(false);
			PVZ_networkManager.beginNetNodeList() ;
		} else if (netNode.ID == 12015 && netNode.description == "shopUpdata") {
			pvz_monobase.print(netNode.netNode.text);
			if (!checkReturnData(netNode)) {
				return;
			}
			// The reloaded list replaces the stored one before the box is rebuilt, since
			// CreateButton reads it through getShopJson.
			shopJson = PVZ_jsonManager.MapToCrossServerShopJson(netNode.netNode.text);
			contentBase.ReloadItems(shopJson.Count);
			// After a reload, a qualifying parent is told to refresh its own data. A final parent
			// gets nothing.
			if (GetFatherWindow().name == "CrossServerWindowQualifying") {
				CrossServerWindowQualifying fatherWindow = GetFatherWindow() as CrossServerWindowQualifying;
				fatherWindow.getNewDate();
			}else if (GetFatherWindow().name == "CrossServerWindowFinal") {
				
			}
		}
	}
	
	public override void DoEvent(object sender , message EventMessage) {
		/* 获取事件 */
		base.DoEvent(sender , EventMessage);
		if (EventMessage.MessageType == message_type.DIALOG_YES) {
			if (EventMessage.activeID == "CrossServerShopBuy") {
				// otherMsg carries the chosen quantity. It is kept so the reply handler can
				// compute the cost.
				_buyToolNum = EventMessage.otherMsg;
				// 购买[12005]
				string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=shop&a=buy&id=" + tooID + "&num=" + EventMessage.otherMsg +"&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie ;
				PVZ_netNode_ctrl netNode2 = PVZ_networkManager.createNetNode(this, "CrossServer_Buy", 12005, url);
				PVZ_networkManager.setFullScreentLoading(false);
				PVZ_networkManager.CleanNetNodeList();
				PVZ_networkManager.addNetNodeToList(netNode2);
				PVZ_networkManager.beginNetNodeList() ;
			}
		}
	}
}

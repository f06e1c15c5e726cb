/* 叉服王座 | 礼券商城 */
// 叉服王座-礼券商城界面[23]
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One shop good. A tap opens the buy dialog, and a press held long enough opens a tip window with
/// the tool's details.
/// </summary>
public class CrossServerShopBOXItem : NGUI_buttonBase {
	/* 王座商店礼包对象 */
	
	[HideInInspector]
	private bool isDown ;
	[HideInInspector]
	public int pageNum ;
	[HideInInspector]
	private bool isShowTips ;
	[HideInInspector]
	public CrossServerShopJson shopJson;
	private CrossServerShopTips tips;
	private int itemNum;
	
	public bool isLock;
	public UITexture ico;
	public UILabel toolName;
	public UISprite background;
	private bool isKeepPress ;
	private float clickedTime ;
	
	
	
	/// <summary>
	/// The list and index are kept, and every later lookup in this item goes through
	/// shopJson[itemNum].
	/// </summary>
	public void ShowUI(CrossServerShopJson _shopJson , int _itemNum) {
		shopJson = _shopJson;
		itemNum = _itemNum;
		string toolName_temp = PVZ_Tool_manager.getToolInfoByID((int)PVZ_XML_manager.GetValue(shopJson[itemNum].p_id)).Get_name();
		toolName.text = PVZ_XML_manager.getLanguageByName("@CrossServerShop03",toolName_temp,shopJson[itemNum].price,null,null,null);
  		ico.material = new Material(ico.material);
		ico.material.mainTexture = Resources.Load("PVZ/texture/tool_ico/" + PVZ_Tool_manager.getImageID((int)PVZ_XML_manager.GetValue(shopJson[itemNum].p_id))) as Texture2D;
	}
	
	
	private void buyCountMsgWidnow() {
		string toolName_t = PVZ_Tool_manager.getToolInfoByID((int)PVZ_XML_manager.GetValue(shopJson[itemNum].p_id)).Get_name();
		string str = PVZ_XML_manager.getLanguageByName("@CrossServerShop01",shopJson[itemNum].price,"1",toolName_t,string.Empty,string.Empty);
		string messageHistroy = "CrossServerShopBuy" ;
		int maxAmount = (int)PVZ_XML_manager.GetValue(shopJson[itemNum].num);
		Texture2D ico_t = Resources.Load("PVZ/texture/tool_ico/" + PVZ_Tool_manager.getImageID((int)PVZ_XML_manager.GetValue(shopJson[itemNum].p_id))) as Texture2D;
		// The dialog's father is the shop window, so its "CrossServerShopBuy" reply reaches
		// CrossServerShop.DoEvent.
		PVZ_Window_msgItemOption window = NGUI_manager.openWindow("PVZ_Window_msgItemOption" , null).GetComponent<PVZ_Window_msgItemOption>();
		window.SetFatherWindow(fatherWindow);
		window.text_var_price = (int)PVZ_XML_manager.GetValue(shopJson[itemNum].price);
		window.initPanle(str, toolName_t, maxAmount, 1, 1, ico_t, messageHistroy);
	}
	
	
	public override void DoClickEvent() {
		/* 点击事件 */
		if(isShowTips) {
			return;
		}
		
		CrossServerShop fatherWindow_t = fatherWindow as CrossServerShop ;
		// The good's data is stored on the shop before the dialog opens, because the buy request
		// and its reply read it from there.
		fatherWindow_t.tooID = shopJson[itemNum].id ;
		fatherWindow_t._itemNum = itemNum ;
		fatherWindow_t._toolPrice = shopJson[itemNum].price ;
		fatherWindow_t._toolName = PVZ_Tool_manager.getToolInfoByID((int)PVZ_XML_manager.GetValue(shopJson[itemNum].p_id)).Get_name();
		buyCountMsgWidnow() ;
	}
	
	
	/// <summary>
	/// Acts only when the parent is named "CrossServerShop". A press records the time and returns
	/// ShowTips, and a release returns HideTips. Any exception is printed and null is returned.
	/// </summary>
	private IEnumerator OnPress(bool pressed) {
		/* 按下弹出并显示 */
		try {
			if (fatherWindow != null && fatherWindow.name == "CrossServerShop") {
				if(pressed){
					isDown = true;
					clickedTime = Time.time;
					return ShowTips();
				}else{
					isDown = false ;
					return HideTips();
				}
			}
			return null ;
		} catch (System.Exception ex) {
			pvz_monobase.print(ex.Message);
			return null ;
		}
	}
	
	private IEnumerator ShowTips() {
		/* 显示冒泡提示 */
		yield return new WaitForSeconds(0.9f);
		if (isKeepPress) {
			isShowTips = true;
			string name = PVZ_Tool_manager.getToolInfoByID((int)PVZ_XML_manager.GetValue(shopJson[itemNum].p_id)).Get_name();
			string type = PVZ_Tool_manager.getToolInfoByID((int)PVZ_XML_manager.GetValue(shopJson[itemNum].p_id)).Get_type_name();
			string desc = PVZ_Tool_manager.getToolInfoByID((int)PVZ_XML_manager.GetValue(shopJson[itemNum].p_id)).Get_describe();
			string num = PVZ_XML_manager.getLanguageByName("@CrossServerShop04",shopJson[itemNum].num,null,null,null,null);
			tips = NGUI_manager.openWindow("CrossServerShopTips",null).GetComponent<CrossServerShopTips>();
			Vector3 pos = NGUI_manager.objToUIscaleRootPosition(base.transform);
			// The tip is placed 110 units left of and 170 units above the item, scaled by the
			// screen factors.
			tips.beginPosition = new Vector2(pos.x - (110) * game_manager.screenScaleX , pos.y + (170) * game_manager.screenScaleY);
			tips.SetFatherWindow(fatherWindow);
			tips.initPanel(name , type , desc , num);
		}
	}
	
	
	private IEnumerator HideTips() {
		/* 隐藏冒泡提示 */
		if (tips != null) {
			tips.hideWindow();
		}
		// isShowTips stays set for 0.2 s after release, so a click arriving with the release is
		// ignored by DoClickEvent.
		if (isShowTips) {
			yield return new WaitForSeconds(0.2f);
			isShowTips = false;
		}
	}
	
	private void LateUpdate() {
		/* 长按检测 */
		if(isDown && Time.time - clickedTime > 0.7f){
			if(!isKeepPress){
				isKeepPress = true ;
			}
		}else if(!isDown && isKeepPress){
			isKeepPress = false ;
		}
	}
	
}

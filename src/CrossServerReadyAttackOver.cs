/* 叉服王座 | 挑战后 */
using UnityEngine;

/// <summary>
/// Result window shown after a challenge. It reads the battle reply in PVZ_battlemanager.jsonData.
/// </summary>
public class CrossServerReadyAttackOver : NGUI_windowBase {
	/* 挑战结束window */
	
	public UILabel showText;
	public NGUI_buttonBase sure;
	public NGUI_buttonBase share_bt;
	public UISprite isWinSprite;
	
	
	protected override void begin() {
		/* 开启界面 */
		base.begin();
		game_manager.CheckShowShareButton(sure.transform, share_bt.transform, false);
		// is_winning is compared as text: "true", "True" and "1" count as a win, and any other
		// value shows the failure art and text.
		if (PVZ_battlemanager.jsonData.is_winning == "true" || PVZ_battlemanager.jsonData.is_winning == "True" || PVZ_battlemanager.jsonData.is_winning == "1") {
			isWinSprite.spriteName = "arena_win";
			// The win text takes upi as its first format argument. The loss text takes none.
			showText.text = PVZ_XML_manager.getLanguageByName("@CrossServerAttack02",PVZ_battlemanager.jsonData.upi,null,null,null,null);
		}else{
			isWinSprite.spriteName = "arena_fail";
			showText.text = PVZ_XML_manager.getLanguageByName("@CrossServerAttack01");
		}
	}
	
	public override void buttonEventBase(string gameObjName) {
		base.buttonEventBase(gameObjName);
		// OK closes this window and the battlefield and battle-title windows, found by child name
		// under UIScaleRoot. It then opens the award window with the reply's tools and organisms.
		if (gameObjName == "ButtonOK") {
			hideWindow();
			NGUI_manager.UIScaleRoot.transform.FindChild("PVZ_battleField").GetComponent<PVZ_battleFiled>().hideWindow();
			NGUI_manager.UIScaleRoot.transform.FindChild("PVZ_battleTitle").GetComponent<PVZ_windowBattleTitle>().hideWindow();
			PVZ_windowbattleAward Window = NGUI_manager.openWindow("PVZ_windowbattleAward" , null).GetComponent<PVZ_windowbattleAward>();
			Window.lastWindowName = name;
			Window.awardList_tool = Window.Contrast_toolInfo(PVZ_battlemanager.jsonData.rewardData.tools);
			Window.awardList_orgs = PVZ_battlemanager.jsonData.rewardData.organisms;
			// Tool rewards are merged into the local warehouse. An existing entry grows by the
			// amount, so 3 held plus a reward of 2 gives 5. A tool not yet held is added.
			for (int i = 0 ; i < Window.awardList_tool.Count ; i++) {
				int toolID = (int)PVZ_XML_manager.GetValue(Window.awardList_tool[i].id);
				int toolNum = (int)PVZ_XML_manager.GetValue(Window.awardList_tool[i].amount);
				PVZ_Tool_info toolInfo = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(toolID);
				if (toolInfo != null) {
					toolInfo.Set_amount(toolInfo.Get_amount() + toolNum);
				} else {
					pvz_wareHouseManager.addTool(toolID, toolNum);
				}
			}
		}else if (gameObjName == "ButtonShare") {
		}
	}
	
}

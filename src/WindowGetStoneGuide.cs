/*
 * Guide window that names the tool needed for a gem skill and sends the player to one of four
 * places to get it. InitUI maps a gem key to CurrentGemType and to the tool id that the skill's
 * next level needs in PVZ_window_plantGenius, then shows that tool's name. Button names dispatch
 * to the Enter methods, which hide this window and the plant genius window and open the target
 * window. The stone dungeon route first sends a request and finishes in Event_NetMessage.
 */
using UnityEngine;
using System.Collections.Generic;

public class WindowGetStoneGuide : NGUI_windowBase
{
	public UILabel Des;
	/// <summary>
	/// Set by InitUI and passed to PVZ_WindowGemsChange as CurGemType. An unknown key leaves it at
	/// its previous value.
	/// </summary>
	public int CurrentGemType = 0;
	private static Dictionary<string,int> hy;
	private static Dictionary<string,int> hz;
	
	public void InitUI(string des)
	{
		int toolId = 0;
		// Each key sets a gem type and reads the next-level tool id of the matching skill, parsed
		// with int.Parse.
		switch (des) {
			case "duwu":
					CurrentGemType = 43;
					toolId = int.Parse(PVZ_window_plantGenius.instance.pgp.DuWu.nextLevel.tools.tool.id);
				break;
			case "guangdun":
					CurrentGemType = 41;
					toolId = int.Parse(PVZ_window_plantGenius.instance.pgp.GuangDun.nextLevel.tools.tool.id);
				break;
			case "huanying":
					CurrentGemType = 38;
					toolId = int.Parse(PVZ_window_plantGenius.instance.pgp.HuanYin.nextLevel.tools.tool.id);
				break;
			case "jifeng":
					CurrentGemType = 37;
					toolId = int.Parse(PVZ_window_plantGenius.instance.pgp.JiFeng.nextLevel.tools.tool.id);
				break;
			case "jinhua":
					CurrentGemType = 44;
					toolId = int.Parse(PVZ_window_plantGenius.instance.pgp.JingHua.nextLevel.tools.tool.id);
				break;
			case "jizhong":
					CurrentGemType = 40;
					toolId = int.Parse(PVZ_window_plantGenius.instance.pgp.JiZhong.nextLevel.tools.tool.id);
				break;
			case "menggong":
					CurrentGemType = 36;
					toolId = int.Parse(PVZ_window_plantGenius.instance.pgp.mengGong.nextLevel.tools.tool.id);
				break;
			case "poji":
					CurrentGemType = 42;
					toolId = int.Parse(PVZ_window_plantGenius.instance.pgp.PoJi.nextLevel.tools.tool.id);
				break;
			case "qiangzhuang":
					CurrentGemType = 39;
					toolId = int.Parse(PVZ_window_plantGenius.instance.pgp.qiangZhuang.nextLevel.tools.tool.id);
				break;
			// An unknown key leaves toolId at 0, so the name lookup below uses id 0.
			default:
				break;
		}
		string name = PVZ_Tool_manager.getToolInfoByID(toolId).Get_name();
		Des.text = PVZ_XML_manager.getLanguageByName("@GetStoneGuideDes01",name,string.Empty,string.Empty,string.Empty,string.Empty);
	} 
	
	public override void buttonEventBase (string gameObjName)
	{
		base.buttonEventBase (gameObjName);
		// Names not listed here are left to the base handler only.
		switch(gameObjName) {
			case "ButtonBaoShiFuBen":EnterBaoShiFuBen();break;
			case "ButtonBaoShiHeCheng":EnterBaoShiHeCheng();break;
			case "ButtonKuangKeng":EnterKuangKeng();break;
			case "ButtonShop":EnterShop();break;
		}
	}
	
	public override void Event_NetMessage (PVZ_netNode_ctrl netNode, net_state state)
	{
		base.Event_NetMessage (netNode, state);		
        if(!checkReturnData(netNode))
            return;
		
		// EnterBaoShiFuBen only sends the request. The windows change here, once a reply with this
		// ID and description passes checkReturnData, and the dungeon window is filled from the
		// reply text.
		if(netNode.ID == (int)json_id.ID_525_message && netNode.description=="getChapInfo")
		{
			windowAnim = GUI_anim_class.None;
			hideWindow();
			PVZ_window_plantGenius.instance.DestroyWhenClose = true;
			PVZ_window_plantGenius.instance.hideWindow();
			WindowStoneDungeons stoneDungeons = NGUI_manager.openWindow("WindowStoneDungeons").GetComponent<WindowStoneDungeons>();
			StoneDungeonChapInfoClass info = PVZ_jsonManager.MapToStoneDungeonsChapInfo(netNode.netNode.text);
			stoneDungeons.InitUI(info);
		}
	}
	
	private void EnterBaoShiFuBen()
	{
		// Unlike the other routes, this one keeps both windows open until the reply arrives.
		windowAnim = GUI_anim_class.None;
		StoneDungeonsManager.SendStoneDungeonsRequest(this);
	}
	
	private void EnterBaoShiHeCheng()
	{
		windowAnim = GUI_anim_class.None;
		hideWindow();
		// The only route that sets DestroyWhenClose to false before hiding the plant genius
		// window; the others set it to true.
		PVZ_window_plantGenius.instance.DestroyWhenClose = false;
		PVZ_window_plantGenius.instance.hideWindow();
		PVZ_WindowGemsChange  winGemChange = NGUI_manager.openWindow("PVZ_WindowGemsChange").GetComponent<PVZ_WindowGemsChange>();
		winGemChange.CurGemType = CurrentGemType;
	}
	
	private void EnterKuangKeng()
	{
		windowAnim = GUI_anim_class.None;
		hideWindow();
		PVZ_window_plantGenius.instance.DestroyWhenClose = true;
		PVZ_window_plantGenius.instance.hideWindow();
		
		GameObject jewelMineTitle = NGUI_manager.openWindow("PVZ_jewelMineTitle");
	   if(jewelMineTitle != null)
	   {
	   	// RequestGetGateInfo is called only if the window actually opened.
	   	jewelMineTitle.GetComponent<PVZ_jewelMineTitle>().RequestGetGateInfo(true);
	   }
	}
	
	private void EnterShop()
	{
		windowAnim = GUI_anim_class.None;
		hideWindow();
		PVZ_window_plantGenius.instance.DestroyWhenClose = true;
		PVZ_window_plantGenius.instance.hideWindow();
		game_manager.setBackGround("backGround_01",1);
		NGUI_manager.openWindow("PVZ_windowStore");
	}
}

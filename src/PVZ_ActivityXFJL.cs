/*
 * Shows a spending-reward activity as a list of level rows and claims rewards for it.
 * WindowActivityXFJL fetches activity JSON when it opens and builds one
 * ButtonActivityXFJLEachLevel per store entry under a tab controller. It then selects the first
 * entry whose type is "0" and enables the claim button only while that entry's row is the current
 * tab. Claiming sends a second request; its reply opens the reward window and triggers a full
 * refetch, so the rows are rebuilt from server data rather than patched locally.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonActivityXFJLEachLevel : TabSystemButtonSpriteType {
	public UILabel Des;
	public UITable RewardContent;
	public UITexture HasGeted;
	public WindowActivityXFJLRewardInfo XFJLRewardInfo;
	public void InitUI(WindowActivityXFJLRewardInfo item)
	{
		XFJLRewardInfo = item;
		SetDes();
		FillUITable();
		CheckIsHasGeted();
	}

	void SetDes()
	{
		Des.text = PVZ_XML_manager.getLanguageByName("@ActivityXFJL01",XFJLRewardInfo.num);
	}

	/// <summary>
	/// Type "1" shows the claimed marker and every other type hides it, so the claimable "0"
	/// entries stay unmarked.
	/// </summary>
	public void CheckIsHasGeted()
	{
		if(XFJLRewardInfo.type == "1")
		{
			HasGeted.gameObject.SetActive(true);
		}
		else
		{
			HasGeted.gameObject.SetActive(false);
		}
	}
	
	
	void FillUITable()
	{
		NGUI_manager.ClearUITable(RewardContent);
		foreach(json_battle_reward_toolinfo itemInfo in XFJLRewardInfo.content)
		{
			// Each tool reports clicks to this row's OnChoose by method name, which forwards to
			// OnClick and makes the row the current tab.
			ButtonActivityTool Tool = game_manager.Create_NGUI_Obj("ButtonActivityTool").GetComponent<ButtonActivityTool>();
			Tool.transform.parent = RewardContent.transform;
			Tool.transform.localScale = Vector3.one;
			Tool.transform.localPosition = Vector3.zero;
			Tool.setFatherWindow(this.Controller.fatherWindow);
			Tool.InitUI(itemInfo.id,itemInfo.amount);
			Tool.Target = this.gameObject;
			Tool.methodName = "OnChoose";
			RewardContent.Reposition();
		}
	}

	public void OnChoose()
	{
		this.OnClick();
	}


}

public class WindowActivityXFJL : NGUI_windowBase {
	WindowActivityXFJLClass XFJL;
	public TabSystemController LevelTabSystem;
	public UITable ContentRoot;
	public UILabel Des;
	public UIButton GetReward;
	/// <summary>
	/// Holds the type "0" entries in server order. InitEachLevel rebuilds it on every data load,
	/// and only its first element can enable the claim button.
	/// </summary>
	List<WindowActivityXFJLRewardInfo> CanGetRewardList = new List<WindowActivityXFJLRewardInfo>();

	//获取当前Button
	public ButtonActivityXFJLEachLevel CurrentXFJLEachLevel
	{
		get
		{
			if(LevelTabSystem.CurrentTab is ButtonActivityXFJLEachLevel)
			{
				return LevelTabSystem.CurrentTab as ButtonActivityXFJLEachLevel;
			}
			return null;
		}
	}

	protected override void begin()
	{
		base.begin();
		SendGetCurrentActivityRequest();
	}	

	/// <summary>
	/// The description "getActivityData" is the key Event_NetMessage matches to route the reply to
	/// ShowCurrentActivityUI.
	/// </summary>
	public void SendGetCurrentActivityRequest()
	{
		string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=guide&a=getGuideInfo&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		PVZ_netNode_ctrl netNode = PVZ_networkManager.createNetNode(this,"getActivityData",-1,url);
		PVZ_networkManager.setFullScreentLoading(false);
		PVZ_networkManager.CleanNetNodeList();
		PVZ_networkManager.addNetNodeToList(netNode);
		PVZ_networkManager.beginNetNodeList();
		print(url);
	}

	public void SendGetRewardRequest()
	{
		string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=guide&a=setCusReward&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		PVZ_netNode_ctrl netNode = PVZ_networkManager.createNetNode(this,"setReward",-1,url);
		PVZ_networkManager.setFullScreentLoading(false);
		PVZ_networkManager.CleanNetNodeList();
		PVZ_networkManager.addNetNodeToList(netNode);
		PVZ_networkManager.beginNetNodeList();
		print(url);
	}

	/// <summary>
	/// Order matters: the rows must exist before ChooseCanGetLevel can select one by name and
	/// SetButtonState can read the current tab.
	/// </summary>
	public void ShowCurrentActivityUI(WWW netNode)
	{
		XFJL = PVZ_jsonManager.MapToWindowActivityXFJLClass(netNode.text);
		Des.text =PVZ_XML_manager.getLanguageByName("@ActivityXFJL02",XFJL.num,XFJL.pre,XFJL.next);
		InitEachLevel();
		ChooseCanGetLevel();
	}

	void ChooseCanGetLevel()
	{
		// Falls back to the first row, then jumps to the first type "0" entry. Rows are named by
		// index, so entry i maps to tab SetNumName(i); with types "1","0","0" the tab for index 1
		// is selected.
		LevelTabSystem.SetCurrentTabWithName(PVZ_Tools.SetNumName(0));
		for(int i = 0; i <XFJL.storeObject.Count; i++)
		{
			if(XFJL.storeObject[i].type == "0")
			{
				string ChooseTabName = PVZ_Tools.SetNumName(i);
				LevelTabSystem.SetCurrentTabWithName(ChooseTabName);
				break;
			}
		}
		SetButtonState();
	}

	void InitEachLevel()
	{
		if(XFJL == null)
			return;
		// A fresh list on each load, so entries from an earlier reply don't linger.
		CanGetRewardList = new List<WindowActivityXFJLRewardInfo>();
		NGUI_manager.ClearUITable(ContentRoot);
		LevelTabSystem.ClearTab();
		print (XFJL.storeObject.Count);
		for(int i = 0; i < XFJL.storeObject.Count; i++)
		{
			if(XFJL.storeObject[i].type == "0")
			{
				CanGetRewardList.Add(XFJL.storeObject[i]);
			}
			ButtonActivityXFJLEachLevel EachLevel = game_manager.Create_NGUI_Obj("ButtonActivityXFJLEachLevel").GetComponent<ButtonActivityXFJLEachLevel>();
			EachLevel.transform.parent = ContentRoot.transform;
			EachLevel.transform.localPosition = Vector3.zero;
			EachLevel.transform.localScale = Vector3.one;
			EachLevel.name = PVZ_Tools.SetNumName(i);
			// Controller is set before InitUI because the row's reward tools read
			// Controller.fatherWindow while they are being built.
			EachLevel.Controller = LevelTabSystem;
			LevelTabSystem.AddTab(EachLevel);
			EachLevel.InitUI(XFJL.storeObject[i]);
		}
		// Invoke finds the method by its string name, so this must match Repositon exactly as
		// spelled. The table is laid out 0.1 s after the rows are added.
		Invoke("Repositon",0.1f);
	}

	public void Repositon()
	{
		ContentRoot.Reposition();
	}

	public void SetButtonState()
	{
		if(CanGetRewardList.Count == 0 || CurrentXFJLEachLevel == null)
		{
			GetReward.GetComponent<BoxCollider>().enabled = false;
			GetReward.GetComponentInChildren<UISprite>().spriteName = "botton1g";
		}
		else
		{
			// Reference comparison, so only the row holding the first type "0" entry enables the
			// button. With claimable entries at indexes 1 and 2, selecting row 2 leaves the button
			// disabled until row 1 is claimed.
			if(CurrentXFJLEachLevel.XFJLRewardInfo == CanGetRewardList[0])
			{
				GetReward.GetComponent<BoxCollider>().enabled = true;
				GetReward.GetComponentInChildren<UISprite>().spriteName = "button";
			}
			else
			{
				GetReward.GetComponent<BoxCollider>().enabled = false;
				GetReward.GetComponentInChildren<UISprite>().spriteName = "botton1g";
			}

		}
	}

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		switch(gameObjName)
		{
		case "ButtonGetReward":
			this.SendGetRewardRequest();
			break;
		case "ButtonAddMoney":
			NGUI_manager.openWindow("PVZ_window_pay",null);
			break;
		// Any other name, such as a row's tab name, refreshes the claim button for the newly
		// current tab.
		default:
			this.SetButtonState();
			break;
		}
	}

	public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
	{
		// Replies that fail checkReturnData are dropped before any routing.
		if(!checkReturnData(netNode)){ return; }
		
		if(netNode.description == "getActivityData" && netNode.GetFather() == this)
		{
			print(netNode.netNode.text);
			ShowCurrentActivityUI(netNode.netNode);
		}
		else if(netNode.description == "setReward" && netNode.GetFather() == this)
		{
			print(netNode.netNode.text);
			PVZ_setFirstAwardClass netData = PVZ_jsonManager.MapToBattleJsonSetFirstAwardClass(netNode.netNode.text);
			game_manager.ShowRewardWindow(netData.reward,false);
			// Refetching rebuilds every row and reselects the next claimable entry.
			SendGetCurrentActivityRequest();
			game_manager.gameManager.UpdateActivityState();
		}
	}
}

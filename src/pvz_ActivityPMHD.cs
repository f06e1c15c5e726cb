/*
 * Shows a ranking activity with three fixed reward rows, A, B and C, for the current or the
 * previous period. WindowActivityPMHD loads JSON through either request, fills each preset
 * ButtonActivityPMHDEachRank with its reward item, selects row A and sets the claim button from
 * that row's IsCanGet. Clicking a row re-evaluates the button for it. Claiming sends the selected
 * tab's name as the reward kind, and the reply shows the rewards and refetches whichever period is
 * displayed. A separate button leaves for the contest window when the player's grade allows it.
 */
using UnityEngine;

public class ButtonActivityPMHDEachRank : TabSystemButtonSpriteType {

	ActivityPMHDRewardItem EachRank;
	public GameObject USER;
	public GameObject DES;
	public UITable contentRoot;
	public UILabel NickName;
	public UILabel Grade;
	public UILabel Rank;
	public UISlicedSprite Vip;
	public UISlicedSprite Face;
	public UITexture HasGeted;
	public void InitUI(ActivityPMHDRewardItem item)
	{
		EachRank = item;
		ClearUITable();
		FillUITable();
		InitUSER();
		CheckIsHasGeted();
	}

	void ClearUITable()
	{
		// Destroys children from the last index down, so removals don't shift the indexes still to
		// be visited.
		for(int i = contentRoot.transform.childCount - 1; i > -1; i--)
		{
			NGUITools.Destroy(contentRoot.transform.GetChild(i).gameObject);
		}
	}

	void FillUITable()
	{

		foreach(Content REWARD in EachRank.content)
		{
			ButtonActivityTool Tool = game_manager.Create_NGUI_Obj("ButtonActivityTool").GetComponent<ButtonActivityTool>();
			Tool.transform.parent = contentRoot.transform;
			Tool.transform.localScale = Vector3.one;
			Tool.transform.localPosition = Vector3.zero;
			// Reads Controller.fatherWindow, so the row's Controller must be assigned before
			// InitUI.
			Tool.setFatherWindow(this.Controller.fatherWindow);
			Tool.InitUI(REWARD.id,REWARD.num);
			Tool.Target = this.gameObject;
			// OnChoose is named by string and forwards a click on a reward tool to this row's
			// OnClick.
			Tool.methodName = "OnChoose";
			contentRoot.Reposition();
		}
	}

	public void OnChoose()
	{
		this.OnClick();
	}


	void InitUSER()
	{
		// A row with a user shows that player's name, grade, rank, VIP badge and face. Without
		// one, the DES panel is shown instead.
		if(EachRank.user != null)
		{
			USER.gameObject.SetActive(true);
			DES.gameObject.SetActive(false);
			NickName.text = EachRank.user.nickname;
			Grade.text = EachRank.user.grade;
			Rank.text = EachRank.user.rank;
			game_manager.CheckShowVip(Vip,EachRank.user.vip_grade,EachRank.user.vip_etime);
			NGUI_manager.getSpriteName(Face, EachRank.user.face);
		}
		else
		{
			USER.gameObject.SetActive(false);
			DES.gameObject.SetActive(true);
		}
	}

	public void CheckIsHasGeted()
	{
		if(EachRank == null)
			return;
		if(EachRank.can == "2")
		{
			HasGeted.gameObject.SetActive(true);
		}
		else
		{
			HasGeted.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// True only for can == "1". A null item or any other value, including the "2" that shows the
	/// marker, gives false.
	/// </summary>
	public bool IsCanGet
	{
		get
		{
			if(EachRank == null)
				return false;
			if(EachRank.can =="1")
				return true;
			return false;
		}
	}

}



public class WindowActivityPMHD :WindowActivityBase {

	ActivityPMHDClass PMHD;
	public TabSystemController EachRankTabSystem;
	public UILabel Des;
	public UIButton GetReward;
	public ButtonActivityPMHDEachRank A;
	public ButtonActivityPMHDEachRank B;
	public ButtonActivityPMHDEachRank C;
	void SendGetPMHDRewardRequest()
	{
		string TimeType = string.Empty;
		string RewardKind = string.Empty;
		// TimeType stays empty when activityType is neither Current nor Last.
		if(activityType == ActivityType.Current)
		{
			TimeType = "0";
		}
		else if(activityType == ActivityType.Last)
		{
			TimeType = "1";
		}
		
		// The tabs are named A, B and C, so the current tab name is the reward kind sent to the
		// server.
		RewardKind = EachRankTabSystem.CurrentTabName;
		
		string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=guide&a=setPaiming&par[]="+TimeType+"&par[]="+RewardKind+"&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		PVZ_netNode_ctrl netNode = PVZ_networkManager.createNetNode(this,"setPaiming",-1,url);
		PVZ_networkManager.setFullScreentLoading(false);
		PVZ_networkManager.CleanNetNodeList();
		PVZ_networkManager.addNetNodeToList(netNode);
		PVZ_networkManager.beginNetNodeList();
		print(url);
	}

	/// <summary>
	/// The sprite swap and the collider toggle go together, so a greyed button also ignores clicks.
	/// </summary>
	void SetButtonState(bool can)
	{
		if(can)
		{
			GetReward.GetComponentInChildren<UISlicedSprite>().spriteName = "button";
			GetReward.GetComponent<BoxCollider>().enabled = true;
		}
		else if(!can)
		{
			GetReward.GetComponentInChildren<UISlicedSprite>().spriteName = "botton1g";
			GetReward.GetComponent<BoxCollider>().enabled = false;
		}
	}
	/// <summary>
	/// Values other than true or false, compared case-insensitively, leave the previous-period tab
	/// unchanged.
	/// </summary>
	public override void CheckIsHasOld()
	{
		if(PMHD.has_old.ToLower() == "true")
		{
			ActivityTypeTabSystem.EnableTabWithName("ButtonLast");
		}
		else if(PMHD.has_old.ToLower()  == "false")
		{
			ActivityTypeTabSystem.DisableTabWithName("ButtonLast");
		}
	}
	public override void SendGetCurrentActivityRequest()
	{
		string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=guide&a=getPaiming&par[]=0&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		PVZ_netNode_ctrl netNode = PVZ_networkManager.createNetNode(this,"GetActivityData",-1,url);
		PVZ_networkManager.setFullScreentLoading(false);
		PVZ_networkManager.CleanNetNodeList();
		PVZ_networkManager.addNetNodeToList(netNode);
		PVZ_networkManager.beginNetNodeList();
		print(url);
	}

	public override void SendGetLastActivityRequest()
	{
		string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=guide&a=getPaiming&par[]=1&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		PVZ_netNode_ctrl netNode = PVZ_networkManager.createNetNode(this,"GetActivityData",-1,url);
		PVZ_networkManager.setFullScreentLoading(false);
		PVZ_networkManager.CleanNetNodeList();
		PVZ_networkManager.addNetNodeToList(netNode);
		PVZ_networkManager.beginNetNodeList();
		print(url);
	}

	public override void ShowCurrentActivityUI(WWW netNode)
	{
		PMHD = PVZ_jsonManager.MapToActivityPMHDClass(netNode.text);
		activityTimeStateManager.InitUI(PMHD.start,PMHD.end,PMHD.status);
		Des.text = PVZ_XML_manager.getLanguageByName("@ActivityPMHD02");
		A.InitUI(PMHD.reward_info.A);
		B.InitUI(PMHD.reward_info.B);
		C.InitUI(PMHD.reward_info.C);

		// Row A is always selected after a load, so the button reflects A until another row is
		// clicked.
		EachRankTabSystem.SetCurrentTabWithName("A");
		SetButtonState(A.IsCanGet);
		CheckIsHasOld();
	}

	/// <summary>
	/// Unlike the current-period view, this does not call CheckIsHasOld and shows the close text
	/// instead of the activity description.
	/// </summary>
	public override void ShowLastActivityUI(WWW netNode)
	{
		PMHD = PVZ_jsonManager.MapToActivityPMHDClass(netNode.text);
		activityTimeStateManager.InitUI(PMHD.start,PMHD.end,PMHD.status);
		Des.text = PVZ_XML_manager.getLanguageByName("@ActivityGeneral03",PMHD.close);
		A.InitUI(PMHD.reward_info.A);
		B.InitUI(PMHD.reward_info.B);
		C.InitUI(PMHD.reward_info.C);
		
		EachRankTabSystem.SetCurrentTabWithName("A");
		SetButtonState(A.IsCanGet);
	}

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		switch(gameObjName)
		{
		case "A":
			SetButtonState(A.IsCanGet);
			break;
		case "B":
			SetButtonState(B.IsCanGet);
			break;
		case "C":
			SetButtonState(C.IsCanGet);
			break;
		case "ButtonGetReward":
			SendGetPMHDRewardRequest();
			break;
		case "ButtonToRank":
			// Players below grade 6 get an error message box instead of the contest window.
			if(game_manager.Player.grade < 6)
			{
				NGUI_manager.openWindow("PVZ_messagebox_lineError",fatherWindow).GetComponent<PVZ_messagebox_errorLine>().startError(PVZ_XML_manager.getLanguageByName("@firstpage004"));
			}
			else
			{
				this.hideWindow();
				// Hides both this window and the PVZ_ActivityIntegrate window, found by name under
				// the UI scale root, before opening the contest window.
				NGUI_manager.UIScaleRoot.transform.FindChild("PVZ_ActivityIntegrate").gameObject.GetComponent<PVZ_ActivityIntegrate>().hideWindow();
				NGUI_manager.openWindow("PVZ_contestWindow",null);
			}
			break;
		}
	}

	public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
	{
		base.Event_NetMessage(netNode,state);
		if(!base.checkReturnData(netNode)){ return; }
		
		if(netNode.description == "setPaiming" && netNode.GetFather() == this)
		{
			print (netNode.netNode.text);
			ActivityRewardInfo netData = PVZ_jsonManager.MapToActivityRewardInfo(netNode.netNode.text);
			PVZ_ActivityIntegrate.ShowRewardWindow(netData);
			// Refetches whichever period is displayed, so the rows and the button reflect the
			// claim from server data.
			if(activityType == ActivityType.Current)
			{
				SendGetCurrentActivityRequest();
			}
			else if(activityType == ActivityType.Last)
			{
				SendGetLastActivityRequest();
			}
			game_manager.gameManager.UpdateActivityState();
		}
	}
}

/*
 * Shows a cumulative-reward activity for either the current or the previous period, as a tab list
 * built in reverse of the server's reward order. The reply to either load request reaches
 * ShowCurrentActivityUI or ShowLastActivityUI. These set the time state, enable or disable the
 * previous-period tab, set the description, rebuild the rows and select the first claimable one.
 * Claiming sends the period and the selected row's reward type; the reply marks that row claimed
 * locally and moves the selection instead of refetching.
 */
using UnityEngine;

public class WindowActivityLJCZ :WindowActivityBase {
	ActivityLJCZClass LJCZ;
	public UILabel Des;
	public UITable ContentRoot;
	public TabSystemController LevelTabSystem;
	public UIButton getReward;
	//获取当前Button
	public ButtonLJCZEachLevel CurrentLJCZEachLevel
	{
		get
		{
			if(LevelTabSystem.CurrentTab is ButtonLJCZEachLevel)
			{
				return LevelTabSystem.CurrentTab as ButtonLJCZEachLevel;
			}
			return null;
		}
	}

	void InitEachLevel()
	{
		LevelTabSystem.ClearTab();
		NGUI_manager.ClearUITable(ContentRoot);
		int i = 0;
		// Walks reward_info backwards while i counts up, so the last element becomes tab
		// SetNumName(0). With three entries, index 2 becomes tab 0, index 1 tab 1 and index 0 tab
		// 2. ChooseCanGet relies on this same mapping.
		for(int rewardIndex = LJCZ.reward_info.Count -1; rewardIndex > -1 ; rewardIndex--)
		{

			ButtonLJCZEachLevel EachLevel = game_manager.Create_NGUI_Obj("ButtonLJCZEachLevel").GetComponent<ButtonLJCZEachLevel>();
			EachLevel.transform.parent = ContentRoot.transform;
			EachLevel.transform.localPosition = Vector3.zero;
			EachLevel.transform.localScale = Vector3.one;
			EachLevel.name = PVZ_Tools.SetNumName(i);
			i++;
			LevelTabSystem.AddTab(EachLevel);
			EachLevel.Controller = LevelTabSystem;
			EachLevel.InitUI(LJCZ.reward_info[rewardIndex]);
		}
		// Invoke looks the method up by name, so this string must stay equal to Reposition.
		Invoke("Reposition",0.1f);
	}

	public void Reposition()
	{
		ContentRoot.Reposition();
	}
	public override void SendGetCurrentActivityRequest()
	{
		// par[]=0 asks for the current period and par[]=1 for the previous one. Both requests use
		// the same description.
		string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=guide&a=getCurAccBig&par[]=0&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		PVZ_netNode_ctrl netNode = PVZ_networkManager.createNetNode(this,"GetActivityData",-1,url);
		PVZ_networkManager.setFullScreentLoading(false);
		PVZ_networkManager.CleanNetNodeList();
		PVZ_networkManager.addNetNodeToList(netNode);
		PVZ_networkManager.beginNetNodeList();
		print(url);
	}

	public override void SendGetLastActivityRequest()
	{
		string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=guide&a=getCurAccBig&par[]=1&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		PVZ_netNode_ctrl netNode = PVZ_networkManager.createNetNode(this,"GetActivityData",-1,url);
		PVZ_networkManager.setFullScreentLoading(false);
		PVZ_networkManager.CleanNetNodeList();
		PVZ_networkManager.addNetNodeToList(netNode);
		PVZ_networkManager.beginNetNodeList();
		print(url);
	}

	public override void ShowCurrentActivityUI(WWW netNode)
	{
		LJCZ = PVZ_jsonManager.MapToActivityLJCZClass(netNode.text);
		activityTimeStateManager.InitUI(LJCZ.start,LJCZ.end,LJCZ.status);
		CheckIsHasOld();
		Des.text = PVZ_XML_manager.getLanguageByName("@ActivityLJCZ02");
		InitEachLevel();
		ChooseCanGet();
	}

	public override void ShowLastActivityUI(WWW netNode)
	{
		LJCZ = PVZ_jsonManager.MapToActivityLJCZClass(netNode.text);
		activityTimeStateManager.InitUI(LJCZ.start,LJCZ.end,LJCZ.status);
		CheckIsHasOld();
		Des.text = PVZ_XML_manager.getLanguageByName("@ActivityGeneral03",LJCZ.close);
		InitEachLevel();
		ChooseCanGet();
	}

	public override void CheckIsHasOld()
	{
		// A missing has_old disables the previous-period tab. A value other than true or false,
		// compared case-insensitively, leaves the tab as it was.
		if(LJCZ.has_old == null)
		{
			ActivityTypeTabSystem.DisableTabWithName("ButtonLast");
		}
		else
		{
			if(LJCZ.has_old.ToLower() == "true")
			{
				ActivityTypeTabSystem.EnableTabWithName("ButtonLast");
			}
			else if(LJCZ.has_old.ToLower() == "false")
			{
				ActivityTypeTabSystem.DisableTabWithName("ButtonLast");
			}
		}
	}

	//获得奖励
	void SendGetRewardRequest()
	{
		// The period code matches the load requests: "0" while the current period is shown and "1"
		// for anything else.
		string TimeType = string.Empty;
		if(activityType == ActivityType.Current)
		{
			TimeType = "0";
		}
		else
		{
			TimeType = "1";
		}

		// Stays empty when no row is selected and is then sent as an empty parameter.
		string RewardType = string.Empty;
		if(CurrentLJCZEachLevel != null)
		{
			RewardType = CurrentLJCZEachLevel.LJCZRewardInfo.type;
		}
		string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=guide&a=setAccBig&par[]="+TimeType+"&par[]="+RewardType+"&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		PVZ_netNode_ctrl netNode = PVZ_networkManager.createNetNode(this,"getLibao",-1,url);
		PVZ_networkManager.setFullScreentLoading(false);
		PVZ_networkManager.CleanNetNodeList();
		PVZ_networkManager.addNetNodeToList(netNode);
		PVZ_networkManager.beginNetNodeList();
		print(url);
	}

	void ChooseCanGet()
	{
		LevelTabSystem.SetCurrentTabWithName(PVZ_Tools.SetNumName(0));
		int index = 0;
		// Mirrors InitEachLevel's reverse walk so that index names the tab of entry i. With three
		// entries where only reward_info[1].can is "1", i=2 fails and index becomes 1; then i=1
		// matches and tab SetNumName(1) is selected.
		for(int i = LJCZ.reward_info.Count - 1; i>-1; i--)
		{
			if(LJCZ.reward_info[i].can == "1")
			{
				string ChooseTabName = PVZ_Tools.SetNumName(index);
				LevelTabSystem.SetCurrentTabWithName(ChooseTabName);
				break;
			}
			index++;
		}
		SetButtonState();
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
		default:
			this.SetButtonState();
			break;
		}
	}

	public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
	{
		base.Event_NetMessage(netNode,state);
		if(!base.checkReturnData(netNode)){ return; }
		
		if(netNode.description == "getLibao"  && netNode.GetFather() == this)
		{
			print (netNode.netNode.text);
			ActivityRewardInfo netData = PVZ_jsonManager.MapToActivityRewardInfo(netNode.netNode.text);
			PVZ_ActivityIntegrate.ShowRewardWindow(netData);
			// Marks the claimed row locally as "2" and refreshes its marker rather than
			// refetching.
			CurrentLJCZEachLevel.LJCZRewardInfo.can = "2";
			CurrentLJCZEachLevel.CheckIsHasGeted();
			// Passing the row's name falls to the default case, which refreshes the claim button.
			// ChooseCanGet then moves the selection to the next claimable row, if there is one.
			buttonEventBase(CurrentLJCZEachLevel.name);
			ChooseCanGet();
			game_manager.gameManager.UpdateActivityState();
		}
	}

	public void SetButtonState()
	{
		print ("SetButtonState");
		if(CurrentLJCZEachLevel == null)
		{
			getReward.GetComponent<BoxCollider>().enabled = false;
			getReward.GetComponentInChildren<UISprite>().spriteName = "botton1g";
		}
		else
		{
			// Only can == "1" enables the button; otherwise the greyed sprite and the disabled
			// collider block clicks.
			if(CurrentLJCZEachLevel.LJCZRewardInfo.can == "1")
			{
				getReward.GetComponent<BoxCollider>().enabled = true;
				getReward.GetComponentInChildren<UISprite>().spriteName = "button";
			}
			else
			{
				getReward.GetComponent<BoxCollider>().enabled = false;
				getReward.GetComponentInChildren<UISprite>().spriteName = "botton1g";
			}

		}
	}
}

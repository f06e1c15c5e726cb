/*
 * Shows the cross-server knockout bracket and routes its sub-windows. begin registers the window
 * as NGUI_manager.csWindowFinal and sends a knockout request. The 12002 "Refreshknockout" reply is
 * parsed and passed to SetKnockout, which stores it and redraws through InitUI. InitUI fills
 * player names, shows the group nodes found in the data, colours bracket lines by match result and
 * shows the champion. Each button clears the network queue and sends one request, and
 * Event_NetMessage matches replies by ID and description, then opens the matching child window
 * with this window as parent.
 */
using System.Collections;
using System.Collections.Generic;
using SmoothMoves;
using UnityEngine;

public class CrossServerWindowFinal : NGUI_windowBase
{
	public knockout knockoutJson;

	public UISlicedSprite[] lineGroup1;

	public UISlicedSprite[] lineGroup2;

	public UISlicedSprite serverGroup;

	public UISlicedSprite finalLine;

	public BoneAnimation guanJun1;

	public BoneAnimation guanJun2;

	public BoneAnimation guanJun3;

	public BoneAnimation guanJun4;

	public UILabel[] nameGroup;

	public CrossServerButtonFinalNode[] nodeGroup;

	public UILabel lastTime;

	public UILabel guessLabel;

	public UISprite championFace;

	public UILabel championName;

	public UILabel championServer;

	public UISlicedSprite vipICO;

	/// <summary>
	/// Line colours are orange for a match winner and cyan for the loser. Yellow marks the
	/// champion's path and overrides the other two.
	/// </summary>
	private Color32 winColor = new Color32(255, 102, 0, 255);

	private Color32 failColor = new Color32(0, 228, 255, 255);

	private Color32 championColor = new Color32(255, 233, 50, 255);

	public void SetKnockout(knockout k)
	{
		this.knockoutJson = k;
		this.InitUI();
	}

	/// <summary>
	/// Static, so it can be called without an instance. Unlike the button requests, the node is
	/// created with a null owner, and it uses the 12002 ID and "Refreshknockout" description that
	/// Event_NetMessage checks.
	/// </summary>
	public static void SendRefreshRequest()
	{
		string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=serverbattle&a=knockout" + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		PVZ_networkManager.CleanNetNodeList();
		PVZ_netNode_ctrl node = PVZ_networkManager.createNetNode(null, "Refreshknockout", 12002, url);
		PVZ_networkManager.addNetNodeToList(node);
		PVZ_networkManager.setFullScreentLoading(false);
		PVZ_networkManager.beginNetNodeList();
	}

	protected override void begin()
	{
		base.begin();
		NGUI_manager.csWindowFinal = this;
		SendRefreshRequest();
	}

	private IEnumerator GuanJun()
	{
		this.guanJun1.Play(0);
		yield return new WaitForSeconds(0.2f);
		this.guanJun2.Play(1);
		yield return new WaitForSeconds(0.2f);
		this.guanJun3.Play(2);
		yield return new WaitForSeconds(0.2f);
		this.guanJun4.Play(3);
		yield break;
	}

	private void InitUI()
	{
		// The trophy animation starts before the null check, so it plays even when no data
		// arrived.
		base.StartCoroutine("GuanJun");
		if (this.knockoutJson == null)
		{
			pvz_monobase.print("Error------------->>Group Null Error!");
			return;
		}
		game_manager.setBackGround("backGroundFinal00", 2);
		this.lastTime.text = this.knockoutJson.next_stime;
		this.guessLabel.text = this.knockoutJson.myGuess;
		// Every node is hidden first, so only groups present in the data end up shown.
		for (int i = 0; i < this.nodeGroup.Length; i++)
		{
			this.nodeGroup[i].gameObject.SetActive(false);
		}
		// nameGroup is indexed by user position, so it needs at least as many labels as there are
		// users.
		for (int j = 0; j < this.knockoutJson.users.Count; j++)
		{
			this.nameGroup[j].text = this.knockoutJson.users[j].serverName + " " + this.knockoutJson.users[j].nickname;
		}
		for (int k = 0; k < this.knockoutJson.groups.Count; k++)
		{
			// Group indexes are 1-based. A group index of 3 drives nodeGroup[2], lineGroup1[2] and
			// lineGroup2[2].
			int groupIndex = (int)PVZ_XML_manager.GetValue(this.knockoutJson.groups[k].index);
			this.nodeGroup[groupIndex - 1].gameObject.SetActive(true);
			this.nodeGroup[groupIndex - 1].Init(this.knockoutJson.groups[k]);
			// A winner of "0" means the match is undecided, and its lines keep whatever colour
			// they already had.
			if (this.knockoutJson.groups[k].winner != "0")
			{
				if (this.knockoutJson.groups[k].winner == this.knockoutJson.groups[k].user_a)
				{
					this.lineGroup1[groupIndex - 1].color = this.winColor;
					this.lineGroup2[groupIndex - 1].color = this.failColor;
				}
				else
				{
					this.lineGroup2[groupIndex - 1].color = this.winColor;
					this.lineGroup1[groupIndex - 1].color = this.failColor;
				}
			}
		}
		// The champion fields are cleared before the search, so they stay empty when no user has a
		// win4 of "1".
		this.championFace.gameObject.SetActive(false);
		this.vipICO.gameObject.SetActive(false);
		this.championName.text = string.Empty;
		this.championServer.text = string.Empty;
		for (int l = 0; l < this.knockoutJson.users.Count; l++)
		{
			if (this.knockoutJson.users[l].win4 == "1")
			{
				this.championFace.gameObject.SetActive(true);
				this.vipICO.gameObject.SetActive(true);
				game_manager.CheckShowVip(this.vipICO, this.knockoutJson.users[l].vip_grade, this.knockoutJson.users[l].vip_etime, 2);
				NGUI_manager.getSpriteName(this.championFace, this.knockoutJson.users[l].face_url);
				this.championName.text = this.knockoutJson.users[l].nickname;
				this.championServer.text = this.knockoutJson.users[l].serverName;
				this.InitChampionLine(this.knockoutJson, this.knockoutJson.users[l].new_id);
				// Only the first user with a win4 of "1" is shown as champion.
				break;
			}
		}
		// Any other serverGroup value leaves the sprite unchanged.
		switch (this.knockoutJson.serverGroup)
		{
		case "1":
			this.serverGroup.spriteName = "019";
			break;
		case "2":
			this.serverGroup.spriteName = "017";
			break;
		case "3":
			this.serverGroup.spriteName = "018";
			break;
		}
	}

	/// <summary>
	/// Matches new_id against user_a or user_b and turns the champion's line yellow in each group
	/// they played, then colours the final line. It runs after the win and fail colouring in
	/// InitUI, so it overrides those colours.
	/// </summary>
	private void InitChampionLine(knockout kkout, string championID)
	{
		for (int i = 0; i < kkout.groups.Count; i++)
		{
			if (kkout.groups[i].user_a == championID)
			{
				int groupIndex = (int)PVZ_XML_manager.GetValue(kkout.groups[i].index);
				this.lineGroup1[groupIndex - 1].color = this.championColor;
			}
			else if (kkout.groups[i].user_b == championID)
			{
				int groupIndex = (int)PVZ_XML_manager.GetValue(kkout.groups[i].index);
				this.lineGroup2[groupIndex - 1].color = this.championColor;
			}
		}
		this.finalLine.color = this.championColor;
	}

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		if (gameObjName == "ButtonBack")
		{
			// Restores the main background and shows the main and player-title windows again
			// before hiding this one.
			game_manager.setBackGround("backGround_01", 1);
			NGUI_manager.mainWindow.showWindow();
			NGUI_manager.playerTitle.showWindow();
			this.hideWindow();
		}
		else if (gameObjName == "ButtonRule")
		{
			CrossServerWindowApply ruleWindow = NGUI_manager.openWindow("CrossServerWindowApply", null).GetComponent<CrossServerWindowApply>();
			// Mode "2" shows only the final-rule text, with the timer and apply button hidden.
			ruleWindow.Init("2");
		}
		else if (gameObjName == "ButtonGuessReward")
		{
			// The static type is set to 0 before all guesses are requested. The 12101 reply opens
			// the guess reward window.
			CrossServerWindowGuessReward.type = 0;
			string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=serverbattle&a=allGuess" + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
			PVZ_networkManager.setFullScreentLoading(false);
			// The queue is cleared before the single node is added and started, and every request
			// here follows this order.
			PVZ_networkManager.CleanNetNodeList();
			PVZ_netNode_ctrl node = PVZ_networkManager.createNetNode(this, "allGuess", 12101, url);
			PVZ_networkManager.addNetNodeToList(node);
			PVZ_networkManager.beginNetNodeList();
		}
		else if (gameObjName == "ButtonRankReward")
		{
			string url2 = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=serverbattle&a=knockoutReward" + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
			PVZ_networkManager.CleanNetNodeList();
			PVZ_netNode_ctrl node2 = PVZ_networkManager.createNetNode(this, "knockoutReward", (int)CrossServerMessageType.KOReward, url2);
			PVZ_networkManager.addNetNodeToList(node2);
			PVZ_networkManager.setFullScreentLoading(false);
			PVZ_networkManager.beginNetNodeList();
		}
		else if (gameObjName == "ButtonExploitStore")
		{
			string url3 = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=shop&a=getmerchandises&type=8" + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
			PVZ_networkManager.CleanNetNodeList();
			// The reply is matched by the Shop ID and the "shop" description.
			PVZ_netNode_ctrl node3 = PVZ_networkManager.createNetNode(this, "shop", (int)CrossServerMessageType.Shop, url3);
			PVZ_networkManager.addNetNodeToList(node3);
			PVZ_networkManager.setFullScreentLoading(false);
			PVZ_networkManager.beginNetNodeList();
		}
	}

	public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
	{
		base.Event_NetMessage(netNode, state);
		// Replies that fail checkReturnData are dropped before any branch runs.
		if (!base.checkReturnData(netNode))
		{
			return;
		}
		// A branch runs only when both the ID and the description match. Each branch parses the
		// text with PVZ_jsonManager and opens a child window with this window as parent.
		if (netNode.ID == (int)CrossServerMessageType.GroupInfoInGuess && netNode.description == "getGroup")
		{
			pvz_monobase.print(netNode.netNode.text);
			GroupInfoInGuess groupInfoInGuess = PVZ_jsonManager.MapToGroupInfo(netNode.netNode.text);
			CrossServerWindowGuess guessWindow = NGUI_manager.openWindow("CrossServerWindowGuess", this).GetComponent<CrossServerWindowGuess>();
			guessWindow.InitUI(groupInfoInGuess);
		}
		else if (netNode.ID == 12101 && netNode.description == "allGuess")
		{
			pvz_monobase.print(netNode.netNode.text);
			AllGuessInfo allGuessInfo = PVZ_jsonManager.MapToAllGuessInfo(netNode.netNode.text);
			CrossServerWindowGuessReward guessRewardWindow = NGUI_manager.openWindow("CrossServerWindowGuessReward", this).GetComponent<CrossServerWindowGuessReward>();
			guessRewardWindow.Init(allGuessInfo);
		}
		else if (netNode.ID == (int)CrossServerMessageType.KOReward && netNode.description == "knockoutReward")
		{
			pvz_monobase.print(netNode.netNode.text);
			knockoutReward knockoutReward = PVZ_jsonManager.MapToknockoutReward(netNode.netNode.text);
			CrossServerWindowRankReward rankRewardWindow = NGUI_manager.openWindow("CrossServerWindowRankReward", this).GetComponent<CrossServerWindowRankReward>();
			rankRewardWindow.InitUI(knockoutReward);
		}
		else if (netNode.ID == 12002 && netNode.description == "Refreshknockout")
		{
			pvz_monobase.print(netNode.netNode.text);
			knockout data = PVZ_jsonManager.MapToKnockout(netNode.netNode.text);
			this.SetKnockout(data);
		}
		else if (netNode.ID == 12106 && netNode.description == "fightLog")
		{
			pvz_monobase.print(netNode.netNode.text);
		}
		else if (netNode.ID == (int)CrossServerMessageType.Shop && netNode.description == "shop")
		{
			pvz_monobase.print(netNode.netNode.text);
			if (!base.checkReturnData(netNode))
			{
				return;
			}
			CrossServerShopJson mode = PVZ_jsonManager.MapToCrossServerShopJson(netNode.netNode.text);
			CrossServerShop shopWindow = NGUI_manager.openWindow("CrossServerShop", this).GetComponent<CrossServerShop>();
			// The shop gets its parent before setMode fills it.
			shopWindow.SetFatherWindow(this);
			shopWindow.setMode(mode);
		}
	}
}

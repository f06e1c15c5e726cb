/*
 * Shows the knockout reward screen: five reward boxes keyed by rank "1", "2", "4", "8" and "16",
 * the player's rank and end time, claimed marks, an arrow at the next claimable box, and a claim
 * button. InitUI stores the parsed reply and converts status and myRank to ints. It then selects
 * box "16" through ChangeBox and places the marks and arrow; ChangeBox reads status and myRank, so
 * those are set first. A claim sends knockoutAward, and its reply stores the shown box's tools,
 * opens the award window and requests fresh data, whose reply runs InitUI again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrossServerWindowRankReward : NGUI_windowBase
{
	public knockoutReward reward;

	public UILabel myRankLabel;
	public UILabel endTimeLabel;

	public CrossServerButtonRankReward[] rankRewards;
	public UISprite[] boxSprite;
	public UISprite[] haveReceived;//已领取
	
	public UIButton buttonReceive;
	public UISprite buttonSprite;

	public UISprite Arrow;

	//显示中的宝箱标识
	public string currentBox;
	//领取状态
	public int status;
	//我的排名
	public int myRank; 

	//点击物品显示提示框
	public CrossServerWindowToolTips WindowToolTips;

	public string myRankColor = "[ff8c00]";
	public bool buttonType = true;
	
//	onClick="ButtonBox16"感叹号
//	onClick="ButtonBox08"3格2倍
//	onClick="ButtonBox04"4格4倍
//	onClick="ButtonBox02"5格8倍
//	onClick="ButtonBox01"冠军
	
	//灰色
	private Color32 disableColor = new Color32 (70, 70 , 70, 255);
	
	
	/// <summary>
	/// The rank label uses one language key for rank "0" and one each for "1", "2", "4", "8" and
	/// "16"; any other value leaves the label unchanged.
	/// </summary>
	public void InitUI(knockoutReward reward)
	{
		this.reward = reward;
		
		if (reward.myRank == "0") {
			myRankLabel.text = PVZ_XML_manager.getLanguageByName ("@RankReward03") + myRankColor + PVZ_XML_manager.getLanguageByName ("@RankReward10");
		} else {
			
			switch(reward.myRank)
			{
			case "1":
				myRankLabel.text = PVZ_XML_manager.getLanguageByName ("@RankReward03") + myRankColor + PVZ_XML_manager.getLanguageByName ("@RankReward09");
				break;
			case "2":
				myRankLabel.text = PVZ_XML_manager.getLanguageByName ("@RankReward03") + myRankColor + PVZ_XML_manager.getLanguageByName ("@RankReward08");
				break;
			case "4":
				myRankLabel.text = PVZ_XML_manager.getLanguageByName ("@RankReward03") + myRankColor + PVZ_XML_manager.getLanguageByName ("@RankReward07");
				break;
			case "8":
				myRankLabel.text = PVZ_XML_manager.getLanguageByName ("@RankReward03") + myRankColor + PVZ_XML_manager.getLanguageByName ("@RankReward06");
				break;
			case "16":
				myRankLabel.text = PVZ_XML_manager.getLanguageByName ("@RankReward03") + myRankColor + PVZ_XML_manager.getLanguageByName ("@RankReward05");
				break;
			}
		}
		
		endTimeLabel.text = PVZ_XML_manager.getLanguageByName ("@RankReward04") + myRankColor + reward.etime;
		
		status = (int)PVZ_XML_manager.GetValue (reward.status);
		myRank = (int)PVZ_XML_manager.GetValue(reward.myRank);
		
		ChangeBox (4);
		InitHaveReceived (status);

		// The arrow marks the next box after status when the rank qualifies. For example, status 8
		// with myRank 4 calls InitArrow(3, true), but with myRank 8 it is hidden. Status 0 shows
		// it at slot 1 for any nonzero rank. Unlisted status values leave the arrow as it was.
		switch (status) {
		case 0:
			if (myRank != 0) {
				InitArrow (1, true);
			} else {
				InitArrow (1, false);
			}
			break;
		case 1:
			InitArrow (0, false);
			break;
		case 2:
			if (myRank <= 1) {
				InitArrow (5, true);
			} else {
				InitArrow (0, false);
			}
			break;
		case 4:
			if (myRank <= 2) {
				InitArrow (4, true);
			} else {
				InitArrow (0, false);
			}
			break;
		case 8:
			if (myRank <= 4) {
				InitArrow (3, true);
			} else {
				InitArrow (0, false);
			}
			break;
		case 16:
			if (myRank <= 8) {
				InitArrow (2, true);
			} else {
				InitArrow (0, false);
			}
			break;
		}

	}

	/// <summary>
	/// Slots 1 to 5 map to fixed x positions from -280 to 278 at y 110. If isShow is true with an
	/// unlisted index, the arrow is shown at its previous position.
	/// </summary>
	private void InitArrow(int index, bool isShow)
	{
		if (!isShow) {
			Arrow.gameObject.SetActive (false);
		} else {
			Arrow.gameObject.SetActive (true);
			switch (index) {
			case 1:
				Arrow.transform.localPosition = new Vector3 (-280f, 110f, -10f);
				break;
			case 2:
				Arrow.transform.localPosition = new Vector3 (-148f, 110f, -10f);
				break;
			case 3:
				Arrow.transform.localPosition = new Vector3 (0, 110f, -10f);
				break;
			case 4:
				Arrow.transform.localPosition = new Vector3 (140f, 110f, -10f);
				break;
			case 5:
				Arrow.transform.localPosition = new Vector3 (278f, 110f, -10f);
				break;
			}
		}
	}
	
	/// <summary>
	/// Converts status to the last index to mark. For example, status 8 gives 1, marking
	/// haveReceived[0] and [1]; 0 marks none, and 1 marks all five. Other values leave the marks
	/// unchanged.
	/// </summary>
	public void InitHaveReceived(int _status)
	{
		switch (_status)
		{
		case 0:
			_InitHaveReceived(-1);
			break;
		case 1:
			_InitHaveReceived(4);
			break;
		case 2:
			_InitHaveReceived(3);
			break;
		case 4:
			_InitHaveReceived(2);
			break;
		case 8:
			_InitHaveReceived(1);
			break;
		case 16:
			_InitHaveReceived(0);
			break;
		}
	}

	private void _InitHaveReceived(int index)
	{
		// Expects haveReceived to hold at least five entries. Entries 0 to index are shown and the
		// rest are hidden.
		for (int i=0;i<5;i++) {
			if(i<=index)
			{
				haveReceived[i].gameObject.SetActive(true);
			}else{
				haveReceived[i].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Types 0 to 4 select rank keys "1", "2", "4", "8" and "16" and the matching boxSprite index;
	/// other types do nothing.
	/// </summary>
	public void ChangeBox(int type)
	{
		switch (type)
		{
		case 0:
			currentBox = "1";
			InitReward(currentBox);
			InitBox(0);
			InitButton(1);
			break;
		case 1:
			currentBox = "2";
			InitReward(currentBox);
			InitBox(1);
			InitButton(2);
			break;
		case 2:
			currentBox = "4";
			InitReward(currentBox);
			InitBox(2);
			InitButton(4);
			break;
		case 3:
			currentBox = "8";
			InitReward(currentBox);
			InitBox(3);
			InitButton(8);
			break;
		case 4:
			currentBox = "16";
			InitReward(currentBox);
			InitBox(4);
			InitButton(16);
			break;
		}
	}
	
	/// <summary>
	/// The claim button is enabled (sprite "2" and an active collider) only when the shown box
	/// follows status and myRank reaches it: status 0 goes with box 16, 16 with 8, 8 with 4, 4 with
	/// 2, and 2 with 1. For example, with status 16 and myRank 5, box 8 is enabled and box 4 is
	/// not. Rank 0 or status 1 disables the button.
	/// </summary>
	private void InitButton(int index)
	{
		if (myRank == 0) {
			buttonSprite.spriteName = "3";
			buttonReceive.GetComponent<BoxCollider>().enabled = false;
		} else {

			if(status == 0)
			{
				if(index == 16 && myRank <= 16)
				{
					buttonSprite.spriteName = "2";
					buttonReceive.GetComponent<BoxCollider>().enabled = true;
				}else{
					buttonSprite.spriteName = "3";
					buttonReceive.GetComponent<BoxCollider>().enabled = false;
				}
			}
			
			if(status == 16)
			{
				if(index == 8 && myRank <= 8)
				{
					buttonSprite.spriteName = "2";
					buttonReceive.GetComponent<BoxCollider>().enabled = true;
				}else{
					buttonSprite.spriteName = "3";
					buttonReceive.GetComponent<BoxCollider>().enabled = false;
				}
			}
			
			if(status == 8)
			{
				if(index == 4 && myRank <= 4)
				{
					buttonSprite.spriteName = "2";
					buttonReceive.GetComponent<BoxCollider>().enabled = true;
				}else{
					buttonSprite.spriteName = "3";
					buttonReceive.GetComponent<BoxCollider>().enabled = false;
				}
			}
			
			if(status == 4)
			{
				if(index == 2 && myRank <= 2)
				{
					buttonSprite.spriteName = "2";
					buttonReceive.GetComponent<BoxCollider>().enabled = true;
				}else{
					buttonSprite.spriteName = "3";
					buttonReceive.GetComponent<BoxCollider>().enabled = false;
				}
			}
			
			if(status == 2)
			{
				if(index == 1 && myRank <= 1)
				{
					buttonSprite.spriteName = "2";
					buttonReceive.GetComponent<BoxCollider>().enabled = true;
				}else{
					buttonSprite.spriteName = "3";
					buttonReceive.GetComponent<BoxCollider>().enabled = false;
				}
			}
			
			if(status == 1)
			{
				buttonSprite.spriteName = "3";
				buttonReceive.GetComponent<BoxCollider>().enabled = false;
			}
		}
	}
	
	private void InitBox(int index)
	{
		// The selected box is drawn in full white, and the others in disableColor gray.
		for (int i=0;i<5;i++) {
			if(i == index)
			{
				boxSprite[i].color = new Color32(255,255,255,255);
			}else{
				boxSprite[i].color = disableColor;
			}
		}
	}
	
	private void InitReward(string rank)
	{
		// Every entry whose rank matches fills the slots. For rank "1" only two tools are used and
		// slots 2 and 3 are hidden. Other ranks show all four slots and need at least four tools.
		// With no match, the slots keep their old contents.
		foreach (eachreward node in reward.reward) {
			if(node.rank == rank)
			{
				if(rank == "1")
				{
					for(int i=0;i<4;i++)
					{
						if(i<2)
						{
							int toolId = (int)PVZ_XML_manager.GetValue (node.tools[i].tool_id);
							int amount = (int)PVZ_XML_manager.GetValue (node.tools[i].amount);
							
							PVZ_Tool_info tool = PVZ_Tool_manager.getToolInfoByID (toolId);
							rankRewards[i].InitUI (tool, amount);
						}else{
							rankRewards[i].gameObject.SetActive(false);
						}
					}
				}else{
					for(int i=0;i<4;i++)
					{
						rankRewards[i].gameObject.SetActive (true);
						
						int toolId = (int)PVZ_XML_manager.GetValue (node.tools[i].tool_id);
						int amount = (int)PVZ_XML_manager.GetValue (node.tools[i].amount);
						
						PVZ_Tool_info tool = PVZ_Tool_manager.getToolInfoByID (toolId);
						rankRewards[i].InitUI (tool, amount);
					}
				}
			}
		}
	}
	
	public override void buttonEventBase (string gameObjName)
	{
		base.buttonEventBase (gameObjName);
		
		if (gameObjName == "ButtonBox16") {
			ChangeBox (4);
		}else if (gameObjName == "ButtonBox08") {
			ChangeBox (3);
		}else if (gameObjName == "ButtonBox04") {
			ChangeBox (2);
		}else if (gameObjName == "ButtonBox02") {
			ChangeBox (1);
		}else if (gameObjName == "ButtonBox01") {
			ChangeBox (0);
		}else if (gameObjName == "ButtonReceiveReward") {
			// When buttonType is false, the claim request is not sent.
			if (!buttonType) {
				return;
			}

			string url=PVZ_networkManager.ServerPath + 
				"/pvz/index.php/amf/api?" +
					"m=serverbattle&" +
					"a=knockoutAward&" +
					"pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
			
			PVZ_networkManager.CleanNetNodeList();
			PVZ_networkManager.addNetNodeToList (PVZ_networkManager.createNetNode (this, "knockoutAward", (int)CrossServerMessageType.KOAward, url));
			PVZ_networkManager.setFullScreentLoading (false);
			PVZ_networkManager.beginNetNodeList ();

		} else if (gameObjName == "ButtonAddMoney") {
			NGUI_manager.openWindow("PVZ_window_pay", null);
		}
	}

	//向服务器请求奖励数据
	public static void SendRefreshRequest() {
		
		string url=PVZ_networkManager.ServerPath + 
			"/pvz/index.php/amf/api?" +
				"m=serverbattle&" +
				"a=knockoutReward&" +
				"pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		
		print (url);
		PVZ_networkManager.CleanNetNodeList();
		PVZ_networkManager.addNetNodeToList (PVZ_networkManager.createNetNode (null, "RreshknockoutReward", (int)CrossServerMessageType.KOReward, url));
		PVZ_networkManager.setFullScreentLoading (false);
		PVZ_networkManager.beginNetNodeList ();
	}
	
	private void saveReward(string currentBox) {
		// Copies the tools of the first entry matching currentBox into a new list and stores it in
		// PVZ_battlemanager.csToolInfo. With no match, an empty list is stored.
		List<json_battle_reward_toolinfo> rewardList = new List<json_battle_reward_toolinfo> ();
		for (int i = 0; i < reward.reward.Count; i++) {
			if (reward.reward [i].rank == currentBox) {
				for (int j=0; j<reward.reward[i].tools.Count; j++) {
					json_battle_reward_toolinfo info = new json_battle_reward_toolinfo();
					info.id = reward.reward [i].tools[j].tool_id;
					info.amount = reward.reward[i].tools[j].amount;
					rewardList.Add(info);
				}
				break;
			}
		}
		
		PVZ_battlemanager.csToolInfo = rewardList;
	}
	
	public override void Event_NetMessage (PVZ_netNode_ctrl netNode, net_state state)
	{
		base.Event_NetMessage (netNode, state);
		
		// A failed check stops both branches, so no award window opens and nothing is refreshed.
		if (!checkReturnData (netNode)) {
			return;
		}

		if (netNode.ID == (int)CrossServerMessageType.KOAward && netNode.description == "knockoutAward") {
			// saveReward must run before the award window opens, because the window is handed
			// csToolInfo.
			saveReward(currentBox);
			PVZ_windowbattleAward tmpAwardWD = NGUI_manager.openWindow("PVZ_windowbattleAward",null).GetComponent<PVZ_windowbattleAward>();
			tmpAwardWD.awardList_tool = PVZ_battlemanager.csToolInfo;
			tmpAwardWD.lastWindowName = "CrossServerWindowRankReward";
			SendRefreshRequest();

		} else if (netNode.ID == (int)CrossServerMessageType.KOReward && netNode.description == "RreshknockoutReward") {
			print (netNode.netNode.text);
			//等待回调后刷新奖励界面
			knockoutReward reward = PVZ_jsonManager.MapToknockoutReward (netNode.netNode.text);
			InitUI(reward);
		}
			
	}

	//提示框显示
	public void ShowToolTips(string name, string UseResult, Transform transform)
	{
		// Moves the tooltip under the clicked item's parent, at the item's x and y with z -50, and
		// then fills and shows it.
		if (WindowToolTips == null) {
			return;		
		}
		WindowToolTips.transform.parent = transform.parent;
		WindowToolTips.transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -50f);
		WindowToolTips.InitUI (name, UseResult);
		WindowToolTips.gameObject.SetActive (true);
	}

	public void HideWindowOrgTips() {
		// Unlike ShowToolTips, this has no null check on WindowToolTips.
		WindowToolTips.gameObject.SetActive (false);
	}
}

/*
 * Shows one stone-dungeon cave: its challenge count, collected stars, title sprite and one button
 * per level entry. InitUI fills the screen and copies the count into
 * StoneDungeonsManager.ChallengeCount. Each later count change keeps caveInfo.cha_count, that
 * static and the label equal. Buttons send rank and reward requests or open the add-count dialogs
 * through StoneDungeonsManager. DoEvent turns a dialog confirmation into a buy or use-book
 * request. Event_NetMessage applies the replies, opens the rank, reward and first-clear windows,
 * or swaps back to WindowStoneDungeons. The static Instance points to the live window between
 * begin and OnDestroy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WindowStoneDungeonsLevelChoose : NGUI_windowBase {
    /// <summary>
    /// Set in begin and cleared in OnDestroy, so it is null when no window of this type is alive.
    /// </summary>
    public static WindowStoneDungeonsLevelChoose Instance = null;
	 public ButtonStoneDungeonsEachCave[] stoneDungeonsCaves;
	 public UISlicedSprite TitleLabel;
	 public UILabel TiaoZhanCountLabel;
	 public UILabel LeiJiXingShuLabel;
	 public static int CurrentReceiveRewardIndex;//当前点击抽奖的副本(ui显示的index)

	 /// <summary>
	 /// Reads the per-cave count string, which the replies keep equal to
	 /// StoneDungeonsManager.ChallengeCount.
	 /// </summary>
	 public bool IsCanChallenge()
	 {
		 // caveInfo must already be set by InitUI, and int.Parse throws on a null or non-numeric
		 // count. A count of "0" returns false, and "3" returns true.
		 int count = int.Parse(caveInfo.cha_count);
		 if (count>0)
		 {
			 return true;
		 }
		 return false;
	 }

	 public StoneCaveInfo caveInfo;
	 public GameObject HelpTips;
	 private static Dictionary<string, int> hr;


	 public void ShowHelpTips()
	 {
	 	HelpTips.gameObject.SetActive(true);
	 }

	 public void HideHelpTips()
	 {
	 	HelpTips.gameObject.SetActive(false);
	 }


	/// <summary>
	/// Stores the cave info, fills the count and "has/total" star labels, and sets the shared
	/// challenge count. For example, has_star 5 and tol_star 27 give "5/27".
	/// </summary>
	public void InitUI(StoneCaveInfo item)
	{
		caveInfo = item;
		TiaoZhanCountLabel.text = caveInfo.cha_count;
		LeiJiXingShuLabel.text = caveInfo.has_star +"/"+ caveInfo.tol_star;
		StoneDungeonsManager.ChallengeCount = int.Parse(caveInfo.cha_count);
		// The title sprite comes from the current cave ID in StoneDungeonsManager, not from item.
		// A type with no case here leaves the previous sprite.
		StoneDungeonsType type = WindowStoneDungeons.StringToStoneDungeonsType(StoneDungeonsManager.CurrentCaveID);
		switch (type)
		{
		case StoneDungeonsType.BingDao:
		{
			TitleLabel.spriteName = "bindao";
		}
			break;
		case StoneDungeonsType.GuangMingShengCheng:
		{
			TitleLabel.spriteName = "guangyu";
		}
			break;
		case StoneDungeonsType.GuLaoShuWu:
		{
			TitleLabel.spriteName = "gushu";
		}
			break;
		case StoneDungeonsType.HeiAnZhiTa:
		{
			TitleLabel.spriteName = "heian";
		}
			break;
		case StoneDungeonsType.JiangShiFenChang:
		{
			TitleLabel.spriteName = "fenchang";
		}
			break;
		case StoneDungeonsType.MoRiHuoShan:
		{
			TitleLabel.spriteName = "mori";
		}
			break;
		case StoneDungeonsType.ShenMiDongXue:
		{
			TitleLabel.spriteName = "shendong";
		}
			break;
		case StoneDungeonsType.TianKongZhiDao:
		{
			TitleLabel.spriteName = "kongdao";
		}
			break;
		case StoneDungeonsType.WangLingZhaoZhe:
		{
			TitleLabel.spriteName = "wanglin";
		}
			break;
		}

		// Shows one cave button per entry and hides the rest. With 6 buttons and 4 caves, buttons
		// 0 to 3 show and get their index, and buttons 4 and 5 hide. Caves past the button count
		// are not shown.
		for (int i=0; i<stoneDungeonsCaves.Length; i++)
		{
			if (i<item.caves.Count)
			{
			    stoneDungeonsCaves[i].gameObject.SetActive(true);
			    stoneDungeonsCaves[i].InitUI(item.caves[i]);
				stoneDungeonsCaves[i].index = i;
			}
			else
			{
				stoneDungeonsCaves[i].gameObject.SetActive(false);
			}
		}

		// After a failed battle with failFromPlace 8, the compound window opens. failChoose 1
		// selects tab1, 2 or 3 select tab2, and any other positive value leaves activetab
		// unchanged.
		if (PVZ_battlemanager.failChoose > 0 && PVZ_battlemanager.failFromPlace == 8)
		{
			GameObject compoundObj = NGUI_manager.openWindow("PVZ_windowCompound", null);
			PVZ_windowCommpound compoundWindow = compoundObj.GetComponent<PVZ_windowCommpound>();
			if (PVZ_battlemanager.failChoose == 1)
			{
				compoundWindow.activetab = "tab1";
			}
			if (PVZ_battlemanager.failChoose == 2)
			{
				compoundWindow.activetab = "tab2";
			}
			if (PVZ_battlemanager.failChoose == 3)
			{
				compoundWindow.activetab = "tab2";
			}
		}
	}

	 private void SendXingRankRequest()
	 {
         PVZ_networkManager.CleanNetNodeList();
         // The rank and reward requests both send the current cave ID as par[]. Their reply IDs
         // and descriptions match the branches in Event_NetMessage.
         string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=stone&a=getRankByCid&par[]=" + StoneDungeonsManager.CurrentCaveID + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
         PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, "getRankById", (int)json_id.ID_getRankById_message, url));
         PVZ_networkManager.setFullScreentLoading(false);
         PVZ_networkManager.beginNetNodeList();
	 }

	 private void SendXingRewardRequest()
	 {
         PVZ_networkManager.CleanNetNodeList();
         string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=stone&a=getRewardInfo&par[]=" + StoneDungeonsManager.CurrentCaveID + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
         PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, "getRewardInfo", (int)json_id.ID_getRewardInfo_message, url));
         PVZ_networkManager.setFullScreentLoading(false);
         PVZ_networkManager.beginNetNodeList();
	 }

     /// <summary>
     /// Copies each first-clear reward's id and num into a tool entry's id and amount. It then
     /// opens the battle award window with that list, which is empty when the reward has no items.
     /// </summary>
     void ShowRewardWindow(StoneCaveFirstThroughReward reward)
     {
		 List<json_battle_reward_toolinfo> awardList = new List<json_battle_reward_toolinfo>();

		for (int i = 0; i < reward.Count; i++)
		{
			json_battle_reward_toolinfo tool = new json_battle_reward_toolinfo();
			tool.id = reward[i].id;
			tool.amount = reward[i].num;
			awardList.Add(tool);
		}

        PVZ_windowbattleAward awardWindow = NGUI_manager.openWindow("PVZ_windowbattleAward", null).GetComponent<PVZ_windowbattleAward>();
        awardWindow.awardList_tool = awardList;
     }

	 public override void buttonEventBase(string gameObjName)
	 {

		 base.buttonEventBase(gameObjName);
		 if (gameObjName == "ButtonReturn")
		 {
             // Return sends the stone dungeons request with no father window.
             StoneDungeonsManager.SendStoneDungeonsRequest(null);
		 }
		 //星级排行
		 else if (gameObjName == "ButtonXingRank")
		 {
			 SendXingRankRequest();
		 }
		 //星级奖励
		 else if (gameObjName == "ButtonXingReward")
		 {
			 SendXingRewardRequest();
		 }
        else if (gameObjName == "ButtonAdd")
        {
            StoneDungeonsManager.OpenAddCountMsgWindow(this);
        }
        else if (gameObjName == "ButtonAddUseBook")
        {
            StoneDungeonsManager.OpenAddCountMsgWindowWithBook(this);
        }
	 }

    public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
    {
        base.Event_NetMessage(netNode, state);

		if (checkReturnData(netNode) == false)
        {
            return;
        }

        // The buy reply is applied only when this window sent it. The remaining count, remaining
        // purchases and money are all taken from the server values.
        if (netNode.ID == (int)json_id.ID_AddStoneCaveChallengeNumWithMoney && netNode.description == "addCountByMoney" && netNode.GetFather() == this)
        {
            print(netNode.netNode.text);
            StoneDungeonsAddCountInfo addInfo = PVZ_jsonManager.MapToStoneDungeonsAddCountInfo(netNode.netNode.text);
            game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@StoneDungeons20", addInfo.cus_money, addInfo.buy_count));
            TiaoZhanCountLabel.text = addInfo.cha_count;
            caveInfo.cha_count = addInfo.cha_count;
            StoneDungeonsManager.ChallengeCount = int.Parse(addInfo.cha_count);
            StoneDungeonsManager.BuyMaxCount = int.Parse(addInfo.can_buy_count);
            // Money is lowered by the cost the server reports, so a cus_money of "50" calls
            // changeMoney(-50).
            game_manager.changeMoney(-int.Parse(addInfo.cus_money));
        }
		//星级排行
		else if (netNode.ID == (int)json_id.ID_getRankById_message && netNode.description == "getRankById")
		{
            print(netNode.netNode.text);
			StoneDungeonsXingRank xingRank = PVZ_jsonManager.MapToStoneDungeonsXingRank(netNode.netNode.text);
			NGUI_manager.openWindow("WindowStoneDungeonsXingRank", this).GetComponent<WindowStoneDungeonsXingRank>().InitUI(xingRank);
		}
		//星级奖励
		else if (netNode.ID == (int)json_id.ID_getRewardInfo_message && netNode.description == "getRewardInfo")
		{
            print(netNode.netNode.text);
			StoneDungeonsXingReward xingReward = PVZ_jsonManager.MapToStoneDungeonsXingReward(netNode.netNode.text);
			NGUI_manager.openWindow("WindowStoneDungeonsXingReward", this).GetComponent<WindowStoneDungeonsXingReward>().InitUI(xingReward);
		}
		//关卡内入主场景
        else if (netNode.ID == (int)json_id.ID_525_message && netNode.description == "getChapInfo")
        {
            print(netNode.netNode.text);
            windowAnim = GUI_anim_class.None;
            // This window is destroyed with no hide animation before the stone dungeon chapter
            // window opens with the parsed chapter info.
            Destroy(gameObject);
            WindowStoneDungeons stoneDungeons = NGUI_manager.openWindow("WindowStoneDungeons", null).GetComponent<WindowStoneDungeons>();
            StoneDungeonChapInfoClass stoneChapInfo = PVZ_jsonManager.MapToStoneDungeonsChapInfo(netNode.netNode.text);
            stoneDungeons.InitUI(stoneChapInfo);
        }
        else if (netNode.ID == (int)json_id.ID_UseStoneChallengeBook && netNode.description == "UseStoneChallengeBook" && netNode.GetFather() == this)
        {
            print(netNode.netNode.text);
            // The reply's "effect" value is the number of challenges added. It raises the shared
            // count and the same number is taken from tool 1001. Example: count 2, effect 3 and 10
            // books in stock give count 5 and 7 books.
            int count = (int)PVZ_XML_manager.GetValue(PVZ_jsonManager.getValueByKey(netNode.netNode.text, "effect"));
            game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@StoneDungeons24", count.ToString(), count.ToString()));
            StoneDungeonsManager.ChallengeCount += count;
            caveInfo.cha_count = StoneDungeonsManager.ChallengeCount.ToString();
            TiaoZhanCountLabel.text = StoneDungeonsManager.ChallengeCount.ToString();
            PVZ_Tool_info tool = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(1001);
            tool.Set_amount(tool.Get_amount() - count);//道具扣除
        }
        else if (netNode.ID == (int)json_id.ID_getCaveThrougInfo && netNode.description == "getCaveThrougInfo")
        {
            print(netNode.netNode.text);
            StoneCaveFirstThroughReward result = PVZ_jsonManager.MapToStoneCaveFirstThroughReward(netNode.netNode.text);
            ShowRewardWindow(result);
            // CurrentReceiveRewardIndex must already hold the UI index of the clicked cave, since
            // it picks the button whose first-clear effect is removed.
            stoneDungeonsCaves[CurrentReceiveRewardIndex].DeleteFirstThroughEffect();
        }
    }

    public override void DoEvent(object sender, message EventMessage)
    {
        base.DoEvent(sender, EventMessage);

		// Only a "yes" answer acts. The money dialog passes otherMsg on to the buy request, and
		// the book dialog parses otherMsg as the number of tool-1001 books to use.
		if (EventMessage.MessageType == message_type.DIALOG_YES)
		{
			if (EventMessage.activeID == "AddStoneCaveChallengeNum")
			{
				StoneDungeonsManager.SendAddCountRequest(this, EventMessage.otherMsg);
			}
			else if (EventMessage.activeID == "AddStoneCaveChallengeNumWithBook")
			{
                int count = int.Parse(EventMessage.otherMsg);
                StoneDungeonsManager.SendUseToolRequest(1001, count, this);
			}
		}

    }

	protected override void begin()
	{
		base.begin();
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}
}

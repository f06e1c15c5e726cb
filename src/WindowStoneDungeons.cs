/*
 * Chapter window for the stone dungeons. InitUI receives parsed chapter info, copies the challenge
 * and purchase counts into StoneDungeonsManager, and sends each chapter entry to its button by
 * parsing the entry's id as a StoneDungeonsType. A button click either asks that chapter button to
 * request cave details, opens one of the two purchase dialogs, or returns to the main window.
 * Dialog confirmations and network replies come back through DoEvent and Event_NetMessage; these
 * send the purchase requests, then keep the label, stoneChapInfo and the static counts in step. A
 * cave-info reply hides this window and opens the level chooser with this window as its parent.
 */
using UnityEngine;

public class WindowStoneDungeons : NGUI_windowBase {

	 /// <summary>
	 /// Set in begin and cleared in OnDestroy.
	 /// </summary>
	 public static WindowStoneDungeons Instance;

 
	 public ButtonEachStoneDungeons BinDao;
	 public ButtonEachStoneDungeons GuangMing;
	 public ButtonEachStoneDungeons GuLaoShuWu;
	 public ButtonEachStoneDungeons HeiAnZhiTa;
	 public ButtonEachStoneDungeons JiangShiFenChang;
	 public ButtonEachStoneDungeons MoRiHuoShan;
	 public ButtonEachStoneDungeons ShenMiDongXue;
	 public ButtonEachStoneDungeons TianKongZhiDao;
	 public ButtonEachStoneDungeons WangLingZhaoZhe;
	 public UILabel TiaoZhanCountLabel;
	 public WindowStoneDungeonsTip tips;

	 public GameObject HelpTips;

	 public void ShowHelpTips()
	 {
	 	HelpTips.gameObject.SetActive(true);
	 }

	 public void HideHelpTips()
	 {
	 	HelpTips.gameObject.SetActive(false);
	 }


	public StoneDungeonChapInfoClass stoneChapInfo;
	public static StoneDungeonsType StringToStoneDungeonsType(string id)
	{
		// Enum.Parse accepts a member name or a numeric string; an id that matches neither throws
		// ArgumentException.
		return (StoneDungeonsType) System.Enum.Parse(typeof(StoneDungeonsType), id);
	}
	public void InitUI(StoneDungeonChapInfoClass stoneChapInfo)
	{
		this.stoneChapInfo = stoneChapInfo;
		TiaoZhanCountLabel.text = stoneChapInfo.cha_count;
		// int.Parse throws on a null or non-numeric count, before any chapter button is
		// initialised.
		StoneDungeonsManager.BuyMaxCount = int.Parse(stoneChapInfo.buy_max_count);
		StoneDungeonsManager.ChallengeCount = int.Parse(stoneChapInfo.cha_count);
		for (int i = 0; i < stoneChapInfo.chap_info.Count; i++)
		{
			// An id that parses but has no case below is skipped. A second entry of the same type
			// initialises the same button again, overwriting the first.
			StoneDungeonsType enumDungeons = (StoneDungeonsType) System.Enum.Parse(typeof(StoneDungeonsType), stoneChapInfo.chap_info[i].id);
            print(stoneChapInfo.chap_info[i].id);
            print(enumDungeons.ToString());
            switch (enumDungeons) 
            {
			case StoneDungeonsType.ShenMiDongXue:
				ShenMiDongXue.InitUI(stoneChapInfo.chap_info[i]);
				break;
			case StoneDungeonsType.GuangMingShengCheng: 
				GuangMing.InitUI(stoneChapInfo.chap_info[i]);
				break;
			case StoneDungeonsType.HeiAnZhiTa:
				HeiAnZhiTa.InitUI(stoneChapInfo.chap_info[i]);
				break;
			case StoneDungeonsType.JiangShiFenChang:
				JiangShiFenChang.InitUI(stoneChapInfo.chap_info[i]);
				break;
			case StoneDungeonsType.GuLaoShuWu:
				GuLaoShuWu.InitUI(stoneChapInfo.chap_info[i]);
				break;
			case StoneDungeonsType.WangLingZhaoZhe:
				WangLingZhaoZhe.InitUI(stoneChapInfo.chap_info[i]);
				break;
			case StoneDungeonsType.BingDao:
				BinDao.InitUI(stoneChapInfo.chap_info[i]);
				break;
			case StoneDungeonsType.MoRiHuoShan:
				MoRiHuoShan.InitUI(stoneChapInfo.chap_info[i]);
				break;
			case StoneDungeonsType.TianKongZhiDao:
				TianKongZhiDao.InitUI(stoneChapInfo.chap_info[i]);
				break;
			}
		}
	}


    /// <summary>
    /// Restores the main background, the main window and the player title. If the main window has a
    /// dungeon button, its click is triggered. This window is then destroyed.
    /// </summary>
    void ReturnToMainWindow() {
        game_manager.setBackGround("backGround_01", 1);
        NGUI_manager.mainWindow.showWindow();
        NGUI_manager.playerTitle.showWindow();
        PVZ_button_Dungeons button = NGUI_manager.mainWindow.GetComponentInChildren<PVZ_button_Dungeons>();
        if (button != null)
        {
            button.DoClickEvent();
        }
        Destroy(gameObject);
    }

    public override void buttonEventBase(string gameObjName)
    {
        // Matching uses exact GameObject names; any other name gets only the base handling.
        base.buttonEventBase(gameObjName);

        if (gameObjName == "ButtonReturn")
        {
            ReturnToMainWindow();
        }
        else if (gameObjName == "ButtonBinDao")
        {
			BinDao.SendGetCaveInfoRequest();
        }
        else if (gameObjName == "ButtonGuangMing")
        {
			GuangMing.SendGetCaveInfoRequest();
        }
        else if (gameObjName == "ButtonGuLaoShuWu")
        {
			GuLaoShuWu.SendGetCaveInfoRequest();
        }
        else if (gameObjName == "ButtonHeiAnZhiTa")
        {
			HeiAnZhiTa.SendGetCaveInfoRequest();
        }
        else if (gameObjName == "ButtonJiangShiFenChang")
        {
			JiangShiFenChang.SendGetCaveInfoRequest();
        }
        else if (gameObjName == "ButtonMoRiHuoShan")
        {
			MoRiHuoShan.SendGetCaveInfoRequest();
        }
        else if (gameObjName == "ButtonShenMiDongXue")
        {
			ShenMiDongXue.SendGetCaveInfoRequest();
        }
        else if (gameObjName == "ButtonTianKongZhiDao")
        {
			TianKongZhiDao.SendGetCaveInfoRequest();
        }
        else if (gameObjName == "ButtonWangLingZhaoZhe")
        {
            WangLingZhaoZhe.SendGetCaveInfoRequest();
        }
        else if (gameObjName == "ButtonAdd")
        {
			// ButtonAdd goes straight to the money dialog, while ButtonAddUseBook tries the tool
			// dialog first.
			StoneDungeonsManager.OpenAddCountMsgWindow(this);
        }
        else if (gameObjName == "ButtonAddUseBook")
        {
            StoneDungeonsManager.OpenAddCountMsgWindowWithBook(this);
        }
	}

	public override void DoEvent(object sender, message EventMessage)
	{
		base.DoEvent(sender, EventMessage);

		// Only YES confirmations act here. activeID is the string each Open method passed to
		// initPanle.
		if (EventMessage.MessageType == message_type.DIALOG_YES)
		{
            if (EventMessage.activeID == "AddStoneCaveChallengeNum")
            {
                StoneDungeonsManager.SendAddCountRequest(this, EventMessage.otherMsg);
            }
            else if (EventMessage.activeID == "AddStoneCaveChallengeNumWithBook")
            {
                // otherMsg carries the chosen count as text; int.Parse throws if that text is not
                // numeric.
                int count = int.Parse(EventMessage.otherMsg);
                StoneDungeonsManager.SendUseToolRequest(1001, count/*数量*/, this);
            }
		}
	}

    public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
    {
        base.Event_NetMessage(netNode, state);
        // Replies that fail checkReturnData are dropped before any branch is matched.
        if (checkReturnData(netNode) == false)
        {
            return;
        }

		//road info
		if (netNode.description == "getCaveInfo" && netNode.ID == (int)json_id.ID_getCaveInfoMessage)
		{
            print(netNode.netNode.text);
			StoneCaveInfo stoneCaveInfo = PVZ_jsonManager.MapToStoneCaveInfo(netNode.netNode.text);
            EnterCave (stoneCaveInfo);
		}
        else if  (netNode.ID == (int)json_id.ID_AddStoneCaveChallengeNumWithMoney && netNode.description == "addCountByMoney" && netNode.GetFather() == this)
        {
            print(netNode.netNode.text);
            StoneDungeonsAddCountInfo addInfo = PVZ_jsonManager.MapToStoneDungeonsAddCountInfo(netNode.netNode.text);
            // The reply supplies the money spent, the number bought, the new challenge total and
            // the remaining purchases. Local money is then reduced by cus_money; for example, "10"
            // calls changeMoney(-10).
            game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@StoneDungeons20", addInfo.cus_money, addInfo.buy_count));
            TiaoZhanCountLabel.text = addInfo.cha_count;
            stoneChapInfo.cha_count = addInfo.cha_count;
            StoneDungeonsManager.ChallengeCount = int.Parse(addInfo.cha_count);
            // When can_buy_count is 0, the next ButtonAdd shows the banner instead of a dialog.
            StoneDungeonsManager.BuyMaxCount = int.Parse(addInfo.can_buy_count);
            game_manager.changeMoney(-long.Parse(addInfo.cus_money));
        }
            // USE TOOL
        else if (netNode.ID == (int)json_id.ID_UseStoneChallengeBook && netNode.description == "UseStoneChallengeBook" && netNode.GetFather() == this)
        {
            print(netNode.netNode.text);
            // effect is read as a number and used twice: it is added to ChallengeCount and
            // subtracted from the stored tool stack. For example, effect 3 with 5 held adds 3
            // challenges and leaves 2.
            int count = (int)PVZ_XML_manager.GetValue(PVZ_jsonManager.getValueByKey(netNode.netNode.text, "effect"));
            game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@StoneDungeons24", count.ToString(), count.ToString()));
            StoneDungeonsManager.ChallengeCount += count;
            stoneChapInfo.cha_count = StoneDungeonsManager.ChallengeCount.ToString();
            TiaoZhanCountLabel.text = StoneDungeonsManager.ChallengeCount.ToString();
            PVZ_Tool_info tool = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(1001);
            tool.Set_amount(tool.Get_amount() - count);//道具扣除
        }
    }
	void EnterCave(StoneCaveInfo item)
	{
        // The background is switched before the chooser opens, and the chooser receives this
        // window as its parent.
        game_manager.setBackGround("StoneDungeones_01", 2);
		this.hideWindow();
		WindowStoneDungeonsLevelChoose window = NGUI_manager.openWindow("WindowStoneDungeonsLevelChoose", this).GetComponent<WindowStoneDungeonsLevelChoose>();
		window.InitUI(item);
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

/*
 * Static helpers for the stone-dungeon feature. Each Send method clears the shared network node
 * list, builds a stone or tool API URL with the session cookie, queues one node tagged with a
 * description and json_id, and starts the list, so the reply arrives through the father window's
 * net-message handler. Static fields hold the selected cave, level, boss settings and the daily
 * challenge and purchase counts; the window code fills these from server replies and reads them
 * before opening purchase dialogs. The two Open methods choose between a tool-based and a
 * money-based purchase dialog, and each dialog's confirmation comes back as an activeID string.
 */
using UnityEngine;
using LitJson;


   public class StoneDungeonsManager : pvz_monobase {

    /// <summary>
    /// 当前副本id
    /// </summary>
    public static string CurrentCaveID = null;
    /// <summary>
    /// 当前关卡id
    /// </summary>
    public static string CurrentLevelID = null;  
    /// <summary>
    /// 当前boss图片id
    /// </summary>
    public static string CurrentLevelBossImgID = null;
    /// <summary>
    /// boss大小
    /// </summary>
    public static float CurrentBossSize = 1.0f;
    /// <summary>
    /// 是否是boss战
    /// </summary>
    public static bool IsBossFight = false;
    /// <summary>
    /// 当前副本时间模式
    /// </summary>
    public static string CurrentGameMode;
    /// <summary>
    /// 今天可最大购买次数
    /// </summary>
    public static int BuyMaxCount;
    /// <summary>
    /// 今天挑战次数
    /// </summary>
    public static int ChallengeCount;

    /// <summary>
    /// 发送请求副本内容
    /// </summary>
    public static void SendStoneDungeonsRequest(NGUI_windowBase fatherWindow)
    {
        // The network manager keeps one shared list, so it is cleared first; only this node is
        // queued when the list starts.
        PVZ_networkManager.CleanNetNodeList();
	    string getChapInfo_url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=stone&a=getChapInfo&pvz_ios_cookie="+PVZ_networkManager.PVZ_Cookie;
        // The receiving handler tells replies apart by comparing this description and ID.
        PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(fatherWindow, "getChapInfo", (int)json_id.ID_525_message, getChapInfo_url));
        PVZ_networkManager.setFullScreentLoading(true);
        PVZ_networkManager.beginNetNodeList();
    }

	/// <summary>
	/// 发送请求钻石副本内容
	/// </summary>
	public static void SendGetCaveInfoRequest(NGUI_windowBase fatherWindow, string CaveId, int netnodeID)
	{
		// This is stored before sending, so it holds the requested cave while the reply is
		// pending, whether or not the request later succeeds.
		CurrentCaveID = CaveId;
        PVZ_networkManager.CleanNetNodeList();
		string getCaveInfo_url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=stone&a=getCaveInfo&par[]=" + CaveId + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
        // The caller chooses netnodeID. WindowStoneDungeons.Event_NetMessage only treats the reply
        // as cave info when the ID equals ID_getCaveInfoMessage and the description is
        // "getCaveInfo".
        PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(fatherWindow, "getCaveInfo", netnodeID, getCaveInfo_url));
        PVZ_networkManager.setFullScreentLoading(true);
        PVZ_networkManager.beginNetNodeList();
	}

    /// <summary>
    /// Starts a battle: LevelId, orgList and GameMode are concatenated into par[] in that order,
    /// exactly as given.
    /// </summary>
    public static void SendChallengeCaveRequest(NGUI_windowBase fatherWindow, string orgList, string LevelId, string GameMode)
    {
		if(ChallengeCount<=0)
		{
			 game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName(""));
		}

        string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=stone&a=challenge&par[]="+LevelId+"&par[]=" + orgList + "&par[]="+GameMode+"&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
        PVZ_networkManager.setFullScreentLoading(true);
        PVZ_networkManager.CleanNetNodeList();
        // The node is created with a null father window rather than fatherWindow, and the whole
        // group is also labelled "battleStart".
        PVZ_netNode_ctrl battleStartNode = PVZ_networkManager.createNetNode(null, "battleStart", (int)json_id.ID_battleStart_message, url);//(window panel)(netnode Descripion)(ID)(URl)
        PVZ_networkManager.netGroup.listDescription = "battleStart";
        PVZ_networkManager.addNetNodeToList(battleStartNode);
        PVZ_networkManager.beginNetNodeList(); 
    }


	/// <summary>
	/// AddCount is sent as text in par[] to addCountByMoney. Unlike the chapter and cave requests,
	/// no full-screen loading is shown. WindowStoneDungeons handles the reply only when it is the
	/// father.
	/// </summary>
	public static void SendAddCountRequest(NGUI_windowBase fatherWindow, string AddCount)
	{
        PVZ_networkManager.CleanNetNodeList();
		string AddCount_url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=stone&a=addCountByMoney&par[]=" + AddCount + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
        PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(fatherWindow, "addCountByMoney", (int)json_id.ID_AddStoneCaveChallengeNumWithMoney, AddCount_url));
        PVZ_networkManager.setFullScreentLoading(false);
        PVZ_networkManager.beginNetNodeList();
	}

    /// <summary>
    /// 发送使用图技书请求
    /// </summary>
    public static void SendUseToolRequest(int id, int num, NGUI_windowBase fatherWindow)
    {
        //num 使用工具的数量
        string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=tool&a=useOf&tid=" + id + "&num=" + num + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
        // tid and num are plain query fields, not par[]. The reply's "effect" value is what
        // WindowStoneDungeons adds to the challenge count.
        PVZ_netNode_ctrl UseToolnode = PVZ_networkManager.createNetNode(fatherWindow, "UseStoneChallengeBook", (int)json_id.ID_UseStoneChallengeBook, url);//(window panel)(response)(ID)(Response_url)
        PVZ_networkManager.setFullScreentLoading(false);
        PVZ_networkManager.CleanNetNodeList();
        PVZ_networkManager.addNetNodeToList(UseToolnode);
        PVZ_networkManager.beginNetNodeList();
    }

    /// <summary>
    /// 打开增加挑战次数界面（包括道具的）
    /// </summary>
    /// <param name="fatherWindow"></param>
    public static void OpenAddCountMsgWindowWithBook(NGUI_windowBase fatherWindow)
    {
        // A missing warehouse stack for tool 1001 leaves amount at zero.
        PVZ_Tool_info tool = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(1001);
        int amount = 0;
        if (tool != null)
        {
            amount = tool.Get_amount();
            print(amount);
        }
        print(amount);

        // With none of the tool held, the method falls back to the money dialog, which shows its
        // own banner when BuyMaxCount is zero.
        if (amount<=0)
        {
            StoneDungeonsManager.OpenAddCountMsgWindow(fatherWindow);
            return;
        }
        PVZ_Window_msgItemOption window = NGUI_manager.openWindow("PVZ_Window_msgItemOption", null).GetComponent<PVZ_Window_msgItemOption>();
        window.SetFatherWindow(fatherWindow);
        Texture2D Ico = PVZ_Tool_manager.GetIcoByImgID(tool.Get_img_id());
        string Title = PVZ_XML_manager.getLanguageByName("@StoneDungeons25");
        string BuyMessage = PVZ_XML_manager.getLanguageByName("@StoneDungeons23", "1", "1");
        // The owned amount is passed as the dialog's count argument. On confirmation, DoEvent
        // receives activeID "AddStoneCaveChallengeNumWithBook".
        window.initPanle(BuyMessage, Title, amount, 1, 1, Ico, "AddStoneCaveChallengeNumWithBook");
    }

	public static void OpenAddCountMsgWindow(NGUI_windowBase fatherWindow)
	{
        // When no purchases remain, a banner is shown and no dialog opens.
        if (BuyMaxCount == 0)
        {
            game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@StoneDungeons21"));
            return;
        }

		PVZ_Window_msgItemOption window = NGUI_manager.openWindow("PVZ_Window_msgItemOption", null).GetComponent<PVZ_Window_msgItemOption>();
		window.SetFatherWindow(fatherWindow);
		Texture2D Ico = PVZ_Tool_manager.GetIcoByImgID(295);
        string Title = PVZ_XML_manager.getLanguageByName("@windowStore007");
		string BuyMessage = PVZ_XML_manager.getLanguageByName("@StoneDungeons19","10","1");
		// BuyMaxCount is passed as the count argument. Confirming sends the dialog's otherMsg to
		// SendAddCountRequest.
		window.initPanle(BuyMessage, Title, BuyMaxCount, 1, 1, Ico, "AddStoneCaveChallengeNum");
	}

    /// <summary>
    /// 加载icocontron
    /// </summary>
    /// <param name="imgID"></param>
    /// <returns></returns>
    public static Texture GetIcoByImgID(string imgID)
    {
        // Returns null when nothing loads at that path, because the as-cast yields null.
        return (Resources.Load("PVZ/texture/stoneDungeons/ICO/" + imgID) as Texture);
    }
}

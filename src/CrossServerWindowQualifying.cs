/*
 * Drives the cross-server qualifying screen: it asks the server for the player's qualifying data,
 * fills labels and reward icons from the parsed reply, and turns button presses into server
 * requests whose replies open follow-up windows. Each request is sent through PVZ_networkManager
 * as a net node tagged with a description string and a CrossServerMessageType ID. Event_NetMessage
 * matches on both of these to choose the handler for a reply. qualifyingJson holds the last parsed
 * data, and the button handlers and the buy-count flow read it, so setMode must have run first.
 * Finding an opponent starts the loading coroutine, which feeds DoUpdate's progress bar for 6.5
 * seconds before it sends the opponent request.
 */
using UnityEngine;
using System.Collections;
using System;

public class CrossServerWindowQualifying : NGUI_windowBase
{
	[HideInInspector]
	private Opponent myOpponentDes = null;
	//保存XML数据
	[HideInInspector]
	public qualifying qualifyingJson = null;

	public UILabel labelMeritorious;
	public UILabel labelRemaining_challenges;
	public UILabel labelIntegral;
	public UILabel labelQualifyingEndTime;
	public UILabel labelServer;
	public UILabel labelAddCount;

	public GameObject loadingAttack;//战斗读条开启
	public GameObject loadingAnimation;//战斗读条层 必须比背景黑色遮罩高
	public UIFilledSprite loadingBlood;//战斗读条

	[HideInInspector]
	public bool iscanLoadBlood = false;
	[HideInInspector]
	private float nowTime = 0;//记录读条时间秒

    public UITexture[] icoReward = new UITexture[3];
    public GameObject[] icoRewardObj = new GameObject[3];
    /// <summary>
    /// One material copy per icon slot, created on first use in showReward; index i matches
    /// icoReward[i].
    /// </summary>
    private Material[] icoRewardMaterial = new Material[3];

    protected override void begin()
    {
        base.begin();
        // Registers this window as NGUI_manager.csQualifyingWindow so other code can reach it;
        // DoDisable clears it again.
        NGUI_manager.csQualifyingWindow = this;
        // The screen is filled only when the reply arrives, through Event_NetMessage and then
        // setMode.
        getNewDate();
    }

    public override void DoDisable()
    {
        base.DoDisable();
        // Clearing the registration keeps a disabled window from being reached through
        // csQualifyingWindow.
        NGUI_manager.csQualifyingWindow = null;
        game_manager.gameManager.cleanMemory();
    }

	/// <summary>
	/// 接收服务器数据显示界面
	/// </summary>
	public void setMode(qualifying mode){
		qualifyingJson = mode;//得到XML
		// On a null reply the labels, icons and background keep their previous state.
		if (qualifyingJson == null) {
			return;		
		}
		loadingAttack.SetActive (false);//关闭战斗读条
		game_manager.setBackGround ("bg_CrossServerWindowQualifying", 2);//更新背景
		showUI ();
	}

	/// <summary>
	/// 刷新界面详细数据
	/// </summary>
	public void getNewDate(){
		// The qualifying action of the serverbattle module, with the session cookie as a query
		// parameter.
		string url=PVZ_networkManager.ServerPath + 
			"/pvz/index.php/amf/api?" +
				"m=serverbattle&" +
				"a=qualifying&" +
				"pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		
		// Clearing the list first means only this node runs. The "Qualifying" description and the
		// ID must match the branch in Event_NetMessage.
		PVZ_networkManager.CleanNetNodeList();
		PVZ_networkManager.addNetNodeToList (PVZ_networkManager.createNetNode (this, "Qualifying", (int)CrossServerMessageType.Qualifying, url));
		PVZ_networkManager.setFullScreentLoading (false);
		PVZ_networkManager.beginNetNodeList ();
	}
	
	/// <summary>
	/// 根据数据显示界面
	/// </summary>
	private void showUI () {
		labelRemaining_challenges.text = qualifyingJson.remaining_challenges;
		labelIntegral.text = qualifyingJson.integral;
		labelMeritorious.text = qualifyingJson.meritorious;
		labelQualifyingEndTime.text = qualifyingJson.qualifyingEndTime;

		// Names are language keys built from the IDs; for example, userGroup "3" looks up
		// "@Qualifying_G3". The server name is placed before the group name.
		string groupName = PVZ_XML_manager.getLanguageByName ("@Qualifying_G" + qualifyingJson.userGroup);
		string serverName = PVZ_XML_manager.getLanguageByName ("@Qualifying_S" + qualifyingJson.serverGroup);
		labelServer.text = serverName + groupName;

        showReward();
	}

    private void showReward()
    {
        // With no rewards, the count label and icons keep whatever they showed before.
        if (qualifyingJson.reward.Count == 0)
            return;
        
        // The count label comes from the first reward's amount; for example, amount "20" shows
        // "X20".
        labelAddCount.text = "X" + qualifyingJson.reward[0].amount;
        // Icon slots are hidden by reward count, because reward[0] has no icon. With 3 rewards
        // slots 0 and 1 stay visible, with 2 only slot 0, and with 1 none. Counts of 4 or more
        // hide nothing.
        if (qualifyingJson.reward.Count == 3)
        {
            icoRewardObj[2].SetActive(false);
        }
        if (qualifyingJson.reward.Count == 2)
        {
            icoRewardObj[1].SetActive(false);
            icoRewardObj[2].SetActive(false);
        }
        if (qualifyingJson.reward.Count == 1)
        {
            icoRewardObj[0].SetActive(false);
            icoRewardObj[1].SetActive(false);
            icoRewardObj[2].SetActive(false);
        }
        // The loop starts at 1 because reward[0] is used only for the count label. Example: 4
        // rewards fill icoReward[0..2]; only three icon slots exist, so a fifth reward and those
        // after it are not shown.
        for (int i = 1; i < qualifyingJson.reward.Count; i++)
        {
            if (i > 3)
                return;
            // A null entry hides its slot, and later entries still fill their own slots.
            if (qualifyingJson.reward[i] != null)
            {
                // The material is copied once per slot before its texture is set, so other users of
                // the shared material are not changed; later refreshes reuse that copy.
                if (icoRewardMaterial[i - 1] == null)
                    icoRewardMaterial[i - 1] = new Material(icoReward[i - 1].material);
                icoReward[i - 1].material = icoRewardMaterial[i - 1];
                // tool_id is parsed with Int32.Parse, which throws on non-numeric text. The parsed
                // ID is mapped through getImageID to a file name. Resources.Load with "as
                // Texture2D" yields null when the asset is missing.
                icoReward[i - 1].material.mainTexture = Resources.Load("PVZ/texture/tool_ico/" + 
                    PVZ_Tool_manager.getImageID(Int32.Parse(qualifyingJson.reward[i].tool_id))) as Texture2D;
            }
            else
            {
                icoReward[i - 1].gameObject.SetActive(false);
            }
        }
    }

	/// <summary>
	/// Dispatches each reply by both node ID and description. A reply that matches no pair is
	/// ignored. Every branch runs checkReturnData first and stops if it fails, so an error reply
	/// opens no window.
	/// </summary>
	public override void Event_NetMessage (PVZ_netNode_ctrl netNode, net_state state)
	{
		//进攻按钮回调
		if (netNode.ID == (int)CrossServerMessageType.Attack && netNode.description == "getOpponent"){
			// Any exception while parsing the opponent or opening the attack window is caught and
			// shown as the @CrossServerAttack03 banner.
			try {
				print(netNode.netNode.url);
				print(netNode.netNode.text);
				//错误返回 网络错误 返回错误则不创建进攻界面
				if(!checkReturnData(netNode))
					return;

				Opponent getOpponent = PVZ_jsonManager.MapToOpponent(netNode.netNode.text);

				GotoAttack(getOpponent, qualifyingJson);
			}catch{
				game_manager.CreateYellowBanner("@CrossServerAttack03");
			}
		}

		//积分 战斗log十强回调
		else if (netNode.ID == (int)CrossServerMessageType.Top && netNode.description == "getIntegralTopLeft"){
			print(netNode.netNode.url);
			print(netNode.netNode.text);
			if (!checkReturnData(netNode)){
				return;
			}
			IntegralTop topJson = PVZ_jsonManager.MapToIntegralTop(netNode.netNode.text);
			// The rank window opens with this as its parent and then receives the parsed top-list
			// data.
			CrossServerQualifyingRank rankedWindow = NGUI_manager.openWindow("CrossServerQualifyingRank", this).GetComponent<CrossServerQualifyingRank>();
			rankedWindow.setMode(topJson);
		}

		//查看奖励回调 查看是否已经领取奖励
		else if (netNode.ID == (int)CrossServerMessageType.Reward && netNode.description == "qualifyingReward"){
			print(netNode.netNode.url);
			print(netNode.netNode.text);
			if (!checkReturnData(netNode)){
				return;
			}
			QualifyingReward getQualifyingReward = PVZ_jsonManager.MapToQualifyingReward(netNode.netNode.text);
			CrossServerQualifyingAward qualifyingAwardWindow = NGUI_manager.openWindow("CrossServerQualifyingAward", this).GetComponent<CrossServerQualifyingAward>();
			qualifyingAwardWindow.setMode(getQualifyingReward);
			qualifyingAwardWindow.SetFatherWindow(this);
		}

		//增加挑战次数回调
		else if (netNode.ID == (int)CrossServerMessageType.addCount && netNode.description == "addChallengeCount"){
			print(netNode.netNode.url);
			print(netNode.netNode.text);
			
			if (!checkReturnData(netNode))
				return;
			
			// The cost is taken off locally only after the server confirms. For example, cost "50"
			// calls changeMoney(-50, 0). getNewDate then reloads the remaining challenge count.
			game_manager.changeMoney(-(int) (PVZ_XML_manager.GetValue(qualifyingJson.add_count.cost)), 0);
			string str = PVZ_XML_manager.getLanguageByName("@AddCount02", qualifyingJson.add_count.cost, qualifyingJson.add_count.n);
			game_manager.CreateYellowBanner(str);
			getNewDate();//刷新页面
		}

		//CrossServerWindowQualifying 界面数据回调 Qualifying
		else if (netNode.ID == (int)CrossServerMessageType.Qualifying && netNode.description == "Qualifying"){
			print(netNode.netNode.url);
			print(netNode.netNode.text);
			
			if (!checkReturnData(netNode))
				return;

			//解析界面所有数据
			qualifying mode = PVZ_jsonManager.MapToQualifying(netNode.netNode.text);
			// setMode also hides the loading layer and resets the background before it redraws.
			setMode(mode);
		}

		//公告按钮回调 message
		else if (netNode.ID == (int)CrossServerMessageType.QN && netNode.description == "message"){
			print(netNode.netNode.url);
			print(netNode.netNode.text);

			if (!checkReturnData(netNode))
				return;
			QualifyingMsg getQualifyingMsg = PVZ_jsonManager.MapToQualifyingMsg(netNode.netNode.text);
			CrossServerMsg qualifyingMsg = NGUI_manager.openWindow("CrossServerMsg", this).GetComponent<CrossServerMsg>();
			qualifyingMsg.SetFatherWindow(this);
			qualifyingMsg.setMode(getQualifyingMsg);
		}
			
		//商店按钮回调 shop
		else if (netNode.ID == (int)CrossServerMessageType.Shop && netNode.description == "shop"){
            print(netNode.netNode.url);
            print(netNode.netNode.text);
			if (!checkReturnData(netNode))
				return;
			
			CrossServerShopJson getCrossServerShopJson = PVZ_jsonManager.MapToCrossServerShopJson(netNode.netNode.text);
			CrossServerShop crossserverShop = NGUI_manager.openWindow("CrossServerShop", this).GetComponent<CrossServerShop>();
			crossserverShop.SetFatherWindow(this);
			crossserverShop.setMode(getCrossServerShopJson);
		}

	}

	/// <summary>
	/// Handles the confirm dialog opened by buyCountMsgWidnow, which is identified by the activeId
	/// "CrossServerbuyCount". Only a YES answer sends addChallengeCount, and its reply goes to the
	/// addCount branch of Event_NetMessage.
	/// </summary>
	public override void DoEvent (object sender, message EventMessage)
	{
		base.DoEvent (sender, EventMessage);
		
		//购买挑战次数回调
		if (EventMessage.activeID == "CrossServerbuyCount"){
			if (EventMessage.MessageType == message_type.DIALOG_YES){

				string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?" +
					"m=serverbattle&" +
						"a=addChallengeCount&" +
						"pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;

				PVZ_networkManager.CleanNetNodeList();
				PVZ_networkManager.addNetNodeToList (PVZ_networkManager.createNetNode (this, "addChallengeCount", (int)CrossServerMessageType.addCount, url));
				PVZ_networkManager.setFullScreentLoading (false);
				PVZ_networkManager.beginNetNodeList ();
			}
		}

	}

	/// <summary>
	/// Routes clicks by the name of the clicked GameObject, so renaming a button in the scene
	/// breaks its branch.
	/// </summary>
	public override void buttonEventBase (string gameObjName)
	{
		base.buttonEventBase (gameObjName);
		
		// Back restores the main background and the player title, shows the main window or opens a
		// new one when none exists, and then hides this window.
		if (gameObjName == "Button_back"){
			game_manager.setBackGround("backGround_01", 1);
			if (NGUI_manager.mainWindow != null) {
				NGUI_manager.mainWindow.showWindow ();
			}else {
				NGUI_manager.openWindow("PVZ_windowMain", null);
			}
			NGUI_manager.playerTitle.gameObject.SetActive(true);
			this.hideWindow();
		}
		//购买挑战次数
		else if (gameObjName == "Button_AddCount"){
			// Diamonds (RMB) are checked against the cost before the dialog opens. When the player
			// has too few, only the @window074 banner appears.
			if (game_manager.Player.RMB < PVZ_XML_manager.GetValue_Long(qualifyingJson.add_count.cost)){
				//无钻弹窗
				string str = PVZ_XML_manager.getLanguageByName("@window074");
				game_manager.CreateYellowBanner(str);
				return;
			}
			buyCountMsgWidnow();
		}
		//寻找对手
		else if (gameObjName == "Button_Find"){
			// remaining_challenges is compared as the string "0". At zero, Find runs the same
			// diamond check and the buy prompt instead of a search.
			if (qualifyingJson.remaining_challenges == "0"){
				if (game_manager.Player.RMB < PVZ_XML_manager.GetValue_Long(qualifyingJson.add_count.cost))
				{
					string str = PVZ_XML_manager.getLanguageByName("@window074");
					game_manager.CreateYellowBanner(str);
					return;
				}
				buyCountMsgWidnow();
				return;
			}
			// StartCoroutine with a string finds the method by name, so renaming loading stops the
			// search from starting.
			StartCoroutine("loading");
		}
		else if (gameObjName == "Button_bag1"){
			PVZ_windowPlantChoose uiPlantChoose = NGUI_manager.openWindow("PVZ_plantChoose", this).GetComponent<PVZ_windowPlantChoose>();
			// The flag and lastWindow are set on the plant window so it knows it was opened from
			// this screen.
			uiPlantChoose.inCrossServerQualifying = true;
			uiPlantChoose.initUI(null);
			uiPlantChoose.lastWindow =this;
		}

		//商店按钮进入商店界面
		else if (gameObjName == "Button_bag2"){
			// Merchandise list request to the shop module; the reply is handled by the Shop branch
			// of Event_NetMessage.
			string url=PVZ_networkManager.ServerPath + 
				"/pvz/index.php/amf/api?" +
					"m=shop&" +
					"a=getmerchandises&" +
					"type=8&" +
					"pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;

			PVZ_networkManager.CleanNetNodeList();
			PVZ_networkManager.addNetNodeToList (PVZ_networkManager.createNetNode (this, "shop", (int)CrossServerMessageType.Shop, url));
			PVZ_networkManager.setFullScreentLoading (false);
			PVZ_networkManager.beginNetNodeList ();
		}
		//积分按钮查看十强
		else if (gameObjName == "Button_bag3"){
			// The "getIntegralTopLeft" description must match the Top branch of Event_NetMessage.
			string url=PVZ_networkManager.ServerPath + 
				"/pvz/index.php/amf/api?" +
					"m=serverbattle&" +
					"a=getIntegralTop&par[]=1&" +
					"pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;

			PVZ_networkManager.CleanNetNodeList();
			PVZ_networkManager.addNetNodeToList (PVZ_networkManager.createNetNode (this, "getIntegralTopLeft", (int)CrossServerMessageType.Top, url));
			PVZ_networkManager.setFullScreentLoading (false);
			PVZ_networkManager.beginNetNodeList ();
		}
		//查看跨服奖励
		else if (gameObjName == "Button_bag4"){
			string url=PVZ_networkManager.ServerPath + 
				"/pvz/index.php/amf/api?" +
					"m=serverbattle&" +
					"a=qualifyingReward&" +
					"pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;

			PVZ_networkManager.CleanNetNodeList();
			PVZ_networkManager.addNetNodeToList (PVZ_networkManager.createNetNode (this, "qualifyingReward", (int)CrossServerMessageType.Reward, url));
			PVZ_networkManager.setFullScreentLoading (false);
			PVZ_networkManager.beginNetNodeList ();
		}

		//查看消息 message
		else if (gameObjName == "Button_Msg"){
			string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?" +
				"m=serverbattle&" +
					"a=message&" +
					"pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;

			PVZ_networkManager.CleanNetNodeList();
			PVZ_networkManager.addNetNodeToList (PVZ_networkManager.createNetNode (this, "message", (int)CrossServerMessageType.QN, url));
			PVZ_networkManager.setFullScreentLoading (false);
			PVZ_networkManager.beginNetNodeList ();
		}
		//查看规则
		else if (gameObjName == "Button_Guize"){
			CrossServerWindowApply ruleWindow = NGUI_manager.openWindow ("CrossServerWindowApply", this).GetComponent<CrossServerWindowApply>();
			ruleWindow.Init ("1");
		}
	}

	//增加挑战次数消息弹窗
	private void buyCountMsgWidnow(){
		// The dialog text takes the cost and the count of added challenges from
		// qualifyingJson.add_count, so qualifyingJson must be loaded.
		string str2 = PVZ_XML_manager.getLanguageByName ("@AddCount01", qualifyingJson.add_count.cost, qualifyingJson.add_count.n);
		string str3 = PVZ_XML_manager.getLanguageByName ("@node013");
		// DoEvent checks this ID when the dialog answers.
		string activeId = "CrossServerbuyCount";

		Texture2D texture = Resources.Load ("PVZ/texture/tool_ico/" + PVZ_Tool_manager.getImageID (2)) as Texture2D;
		PVZ_Window_msgItemOption win = NGUI_manager.openWindow ("PVZ_Window_msgItemOption", null).GetComponent<PVZ_Window_msgItemOption>();
		win.SetFatherWindow(this);
		win.initPanle (str2, str3, texture, activeId);
	}

	/// <summary>
	/// Shows the overlay and a loading effect, fills the bar for 6.5 seconds, removes the effect,
	/// and only then asks for an opponent, whose reply goes to the Attack branch.
	/// </summary>
	private IEnumerator loading(){
		//开启全屏黑色遮罩层
		loadingAttack.SetActive(true);
		//战斗读条-开启
		GameObject loadingEffect=Instantiate(Resources.Load("PVZ/effect/loading_dragon/loading_dragon")) as GameObject;
		if(loadingEffect!=null){
			loadingEffect.transform.parent=loadingAnimation.transform;
			// The effect is placed at the centre of loadingAnimation with z -20 and unit scale.
			loadingEffect.transform.localPosition=new Vector3(0,0,-20);
			loadingEffect.transform.localScale=new Vector3(1,1,1);
		}
		//6.5秒读条
		nowTime=0;
		iscanLoadBlood=true;
		yield return new WaitForSeconds(6.5f);
		iscanLoadBlood=false;
		// If the prefab failed to load, loadingEffect is null and Destroy has nothing to remove.
		Destroy(loadingEffect);
		//战斗读条-结束
		loadingAttack.SetActive(false);

		//开始寻找对手
		string url = PVZ_networkManager.ServerPath + 
			"/pvz/index.php/amf/api?" +
				"m=serverbattle&" +
			"a=getOpponent&" +
				"pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;

		PVZ_networkManager.CleanNetNodeList();
		PVZ_networkManager.addNetNodeToList (PVZ_networkManager.createNetNode (this, "getOpponent", (int)CrossServerMessageType.Attack, url));
		PVZ_networkManager.setFullScreentLoading (false);
		PVZ_networkManager.beginNetNodeList ();
	}
	
	/// <summary>
	/// Opens the attack-preparation window as a child of this one and passes it the opponent and
	/// the current qualifying data.
	/// </summary>
	private void GotoAttack(Opponent modePlayer, qualifying qualifyingData){
		//进攻界面
		CrossServerReadyAttack window = NGUI_manager.openWindow ("CrossServerReadyAttack", this).GetComponent<CrossServerReadyAttack>();
		window.SetFatherWindow (this);
		window.setMode (modePlayer, qualifyingData);
	}

	protected override void DoUpdate(){
		base.DoUpdate ();
		// For example, 3.25 seconds into the wait gives fillAmount 3.25 / 6.5 = 0.5.
		if (iscanLoadBlood) {
			nowTime += Time.deltaTime;
			// The bar grows by elapsed time, so it fills over the 6.5 second wait at any frame rate.
			loadingBlood.fillAmount = nowTime / 6.5f;
		}
	}
}

/* 叉服王座 | 挑战前 */
using UnityEngine;

/// <summary>
/// Pre-challenge window for the cross-server ranking fight. It shows both sides' name, level,
/// integral, server and VIP badge, up to five organism icons per page, and the reward icons.
/// Nothing is drawn until setMode receives data.
/// </summary>
public class CrossServerReadyAttack : NGUI_windowBase {
	/* 挑战前窗口 */
	
	[HideInInspector]
	private Opponent opponentDes;
	[HideInInspector]
	public qualifying qualifyingJson;
	[HideInInspector]
	public bool isDoingSpreadAnim;
	
	// 叉服王座-挑战前界面动画
	public GameObject meObj;
	public GameObject playerObj;
	public GameObject point1;
	public GameObject point2;
	
	// 叉服王座-挑战前界面NGUI
	public UILabel labelRewardCount;
	/// <summary>
	/// Four reward slots. showReward hides the slots past the reward count.
	/// </summary>
	public UITexture[] icoReward = new UITexture[4];
	
	public UITexture[] playerOrgIco;
	public UISprite[] playerOrgQuality;
	public UILabel labelPName;
	public UILabel labelPLevel;
	public UILabel labelPIntegral;
	public UILabel labelPServer;
	public UISprite playerVipIco;
	public UISprite playerIco;
	public NGUI_buttonBase buttonPNext;
	
	public UITexture[] meOrgIco;
	public UISprite[] meOrgQuality;
	public UILabel labelMName;
	public UILabel labelMLevel;
	public UILabel labelMIntegral;
	public UILabel labelMServer;
	public UISprite meVipIco;
	public UISprite meIco;
	public NGUI_buttonBase buttonMNext;
	
	/// <summary>
	/// Page 1 shows members 0 to 4, page 2 shows members from 5 on. showMe and showPlayer reset
	/// these to 1, and the next-page methods toggle them.
	/// </summary>
	private int playerPage = 1;
	private int mePage = 1;
	
	/// <summary>
	/// Registers the window as NGUI_manager.csReadyAttackWindow so the Attack handler can hide it,
	/// then sets the background and starts the slide-in tween.
	/// </summary>
	protected override void begin() {
		/* 开启界面 */
		base.begin();
		NGUI_manager.csReadyAttackWindow = this;
		game_manager.setBackGround("bg_CrossServerWindowQualifying" , 2);
		moveTo();
	}
	
	
	/// <summary>
	/// Clears the static reference so later Attack presses don't reach a closed window, then frees
	/// memory.
	/// </summary>
	public override void DoDisable() {
		/* 关闭界面 */
		base.DoDisable();
		NGUI_manager.csReadyAttackWindow = null;
		game_manager.gameManager.cleanMemory();
	}
	
	
	/// <summary>
	/// The data is stored and passed to the battle manager before the null check, so csOpponent is
	/// updated even when the UI isn't drawn. Drawing needs both arguments.
	/// </summary>
	public void setMode(Opponent modePlayer , qualifying qualifyingData) {
		/* 设置界面参数信息 */
		opponentDes = modePlayer;
		PVZ_battlemanager.csOpponent = opponentDes;
		qualifyingJson = qualifyingData;
		if (opponentDes == null || qualifyingJson == null || opponentDes == null) {
			return;
		}
		showUI();
	}
	
	
	/// <summary>
	/// Fills the local side, then the rival side, then the rewards. Each step reads only the stored
	/// data.
	/// </summary>
	private void showUI() {
		showMe();
		showPlayer();
		showReward();
	}
	
	
	/// <summary>
	/// showCount is the smaller of the organism count and 5. The first loop resets all five slots
	/// to the lock texture with a blank quality, and the second fills the first showCount slots.
	/// With 3 organisms, slots 0 to 2 get icons and slots 3 and 4 stay locked. The slot arrays must
	/// hold at least five entries.
	/// </summary>
	private void showMe() {
		/* 显示显示我方信息 */
		labelMName.text = opponentDes.my.nickname;
		labelMLevel.text = opponentDes.my.grade;
		labelMIntegral.text = opponentDes.my.integral;
		labelMServer.text = opponentDes.my.server_name;
		CheckShowVipPicture(meVipIco, opponentDes.my.vip_grade, opponentDes.my.vip_etime);
		mePage = 1 ;
		int showCount = 0 ;
		if (opponentDes.my.organisms.Count > 5) {
			showCount = 5 ;
		} else {
			showCount = opponentDes.my.organisms.Count ;
		}
		for (int i = 0; i < 5 ; i ++) {
			meOrgIco[i].material.mainTexture = Resources.Load("PVZ/texture/ico_plantLock") as Texture2D ;
			meOrgQuality[i].spriteName = "" ;
		}
		for (int i = 0; i < showCount ; i ++) {
			NGUI_manager.getSpriteName(meIco, opponentDes.my.face_url);
			// The per-slot copy means the texture set next changes only this icon's material, not
			// one shared with other widgets.
			meOrgIco[i].material = new Material(meOrgIco[i].material);
			// organisms_id is parsed to a number, cast to int and looked up in the organism table.
			// Its image id names the icon file under org_ico.
			meOrgIco[i].material.mainTexture = Resources.Load("PVZ/texture/org_ico/"+PVZ_organisms_manager.getOrgInfoByID((int)PVZ_XML_manager.GetValue(opponentDes.my.organisms[i].organisms_id)).Get_img_id()) as Texture2D;
			meOrgQuality[i].spriteName = "quality_" + opponentDes.my.organisms[i].quality_id;
			meOrgQuality[i].alpha = 1;
		}
	}
	
	
	/// <summary>
	/// Mirrors showMe for the rival, using opponentDes.opponent and the player-side widgets.
	/// </summary>
	private void showPlayer() {
		/* 显示对手信息 */
		labelPName.text = opponentDes.opponent.nickname;
		labelPLevel.text = opponentDes.opponent.grade;
		labelPIntegral.text = opponentDes.opponent.integral;
		labelPServer.text = opponentDes.opponent.server_name;
		CheckShowVipPicture(playerVipIco, opponentDes.opponent.vip_grade, opponentDes.opponent.vip_etime);
		playerPage = 1 ;
		int showCount = 0 ;
		if (opponentDes.opponent.organisms.Count > 5) {
			showCount = 5 ;
		} else {
			showCount = opponentDes.opponent.organisms.Count ;
		}
		for (int i = 0; i < 5 ; i ++) {
			playerOrgIco[i].material.mainTexture = Resources.Load("PVZ/texture/ico_plantLock") as Texture2D ;
			playerOrgQuality[i].spriteName = "" ;
		}
		for (int i = 0; i < showCount ; i ++) {
			NGUI_manager.getSpriteName(playerIco, opponentDes.opponent.face_url);
			playerOrgIco[i].material = new Material(playerOrgIco[i].material);
			playerOrgIco[i].material.mainTexture = Resources.Load("PVZ/texture/org_ico/" + PVZ_organisms_manager.getOrgInfoByID((int)PVZ_XML_manager.GetValue(opponentDes.opponent.organisms[i].organisms_id)).Get_img_id()) as Texture2D ;
			playerOrgQuality[i].spriteName = "quality_" + opponentDes.opponent.organisms[i].quality_id;
			playerOrgQuality[i].alpha = 1;
		}
	}
	
	
	/// <summary>
	/// The Count checks only deactivate slots. With 2 rewards, slots 2 and 3 are hidden. With 4 or
	/// more, none are hidden. With 0, the method returns and the slots keep their current state.
	/// </summary>
	private void showReward() {
		/* 显示积分及奖励 */
		if (qualifyingJson.reward.Count == 0) {
			return;
		}
		if (qualifyingJson.reward.Count == 3) {
			icoReward[3].gameObject.SetActive(false);
		}
		if (qualifyingJson.reward.Count == 2) {
			icoReward[2].gameObject.SetActive(false);
			icoReward[3].gameObject.SetActive(false);
		}
		if (qualifyingJson.reward.Count == 1) {
			icoReward[1].gameObject.SetActive(false);
			icoReward[2].gameObject.SetActive(false);
			icoReward[3].gameObject.SetActive(false);
		}
		for(int count = 0 ;count < qualifyingJson.reward.Count; count ++) {
			// Only four icon slots exist, so a fifth reward and those after it are not shown.
			if (count > 3) {
				return;
			}
			if (qualifyingJson.reward[count] != null) {
				// The reward whose index is "1" supplies the amount label. If several match, the
				// last one wins; if none does, the label keeps its previous text.
				if (qualifyingJson.reward[count].index == "1") {
					labelRewardCount.text = qualifyingJson.reward[count].amount;
				}
				icoReward[count].material = new Material(icoReward[count].material);
				// tool_id goes through int.Parse, which throws on text that isn't a whole number.
				icoReward[count].material.mainTexture = Resources.Load("PVZ/texture/tool_ico/" + PVZ_Tool_manager.getImageID(int.Parse(qualifyingJson.reward[count].tool_id))) as Texture2D;
			} else {
				// A null entry hides its own slot and the loop goes on.
				icoReward[count].gameObject.SetActive(false);
			}
		}
	}
	
	
	/// <summary>
	/// Button presses arrive by GameObject name. Each name is tested separately.
	/// </summary>
	public override void buttonEventBase(string gameObjName) {
		base.buttonEventBase(gameObjName);
		if (gameObjName == "Button_back") {
			// Back closes this window and reopens the qualifying list.
			hideWindow();
			NGUI_manager.openWindow("CrossServerWindowQualifying", null);
		}
		if (gameObjName == "Attack") {
			// Hides both the qualifying list and this window through their static references, then
			// starts the challenge request. The request uses node id 60 and the description
			// "battleStart", with the full-screen loading shown.
			if (NGUI_manager.csQualifyingWindow != null) {
				NGUI_manager.csQualifyingWindow.hideWindow();
			}
			if (NGUI_manager.csReadyAttackWindow != null) {
				NGUI_manager.csReadyAttackWindow.hideWindow();
			}
			string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=serverbattle&a=challenge&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie ;
			PVZ_networkManager.setFullScreentLoading(true);
			// The node list is cleared first so the challenge is the only queued request.
			PVZ_networkManager.CleanNetNodeList() ;
			// The receiver argument is null here, where the shop passes its own window, so this
			// window is not the node's target.
			PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(null, "battleStart", 60, url));
			PVZ_networkManager.netGroup.fatherWindow = fatherWindow;
			PVZ_networkManager.netGroup.listDescription = "battleStart";
			PVZ_networkManager.beginNetNodeList() ;
		}
		if (gameObjName == "palyerNext") {
			playerNextPage();
		}
		if (gameObjName == "meNext") {
			meNextPage();
		}
	}
	
	
	/// <summary>
	/// This window takes no action on network replies.
	/// </summary>
	public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state) {
		/* 网络通信返回消息 */
	}
	
	
	/// <summary>
	/// Each call first clears the sprite name and restores scale 1. Grades "1" to "4" then map to
	/// "v1-1" through "v4-1". For example, grade "3" with an end time before now gets the name
	/// "v3-1" at scale zero.
	/// </summary>
	private void CheckShowVipPicture(UISprite sprite , string vip_grade , string vip_etime) {
		/* 检查VIP等级 */
		sprite.spriteName = "";
		sprite.transform.localScale = Vector3.one;
		switch (vip_grade) {
		case "1" :
			sprite.spriteName = "v1-1";
			// A badge whose VIP end time is already past is hidden by scaling it to zero, but it
			// keeps the grade's sprite name; each call first blanks the badge and scales it back.
			if(PVZ_XML_manager.GetValue_double(vip_etime) < PVZ_territory_manager.GetCurrentTime()) {
				sprite.transform.localScale = Vector3.zero;
			}
			break ;
		case "2" :
			sprite.spriteName = "v2-1";
			if(PVZ_XML_manager.GetValue_double(vip_etime) < PVZ_territory_manager.GetCurrentTime()) {
				sprite.transform.localScale = Vector3.zero;
			}
			break ;
		case "3" :
			sprite.spriteName = "v3-1";
			if(PVZ_XML_manager.GetValue_double(vip_etime) < PVZ_territory_manager.GetCurrentTime()) {
				sprite.transform.localScale = Vector3.zero;
			}
			break ;
		case "4" :
			sprite.spriteName = "v4-1";
			if(PVZ_XML_manager.GetValue_double(vip_etime) < PVZ_territory_manager.GetCurrentTime()) {
				sprite.transform.localScale = Vector3.zero;
			}
			break ;
		// Unknown grades, including an empty one, leave the badge blank.
		default :
			break ;
		}
	}
	
	// 翻页时实现的功能
	private void playerNextPage() {
		// Paging happens only with more than five organisms; otherwise the press does nothing. All
		// five slots are locked and their quality hidden before either page is filled.
		if (opponentDes.opponent.organisms.Count > 5) {
			for (int count = 0; count < 5; count ++) {
				playerOrgIco[count].material.mainTexture = Resources.Load("PVZ/texture/ico_plantLock") as Texture2D ;
				playerOrgQuality[count].alpha = 0 ;
			}
			if (playerPage == 1) {
				// Mirroring the button on the x axis marks page 2. The page-1 branch restores
				// scale 1.
				buttonPNext.transform.localScale = new Vector3(-1, 1, 1);
				
				// Page 2 fills only count minus five slots; with seven members, slots 0 and 1 get
				// members 5 and 6 and slots 2 to 4 stay locked. Every slot already holds its own
				// copy from showPlayer, so a flip destroys the copy it replaces.
				for (int count = 0; count < opponentDes.opponent.organisms.Count - 5; count ++) {
					Material oldMaterial = playerOrgIco[count].material;
					playerOrgIco[count].material = new Material(oldMaterial);
					Destroy(oldMaterial);
					playerOrgIco[count].material.mainTexture = Resources.Load("PVZ/texture/org_ico/"+PVZ_organisms_manager.getOrgInfoByID((int)PVZ_XML_manager.GetValue(opponentDes.opponent.organisms[count + 5].organisms_id)).Get_img_id()) as Texture2D;
					playerOrgQuality[count].spriteName = "quality_" + opponentDes.opponent.organisms[count + 5].quality_id;
					playerOrgQuality[count].alpha = 1;
				}
				playerPage = 2 ;
			} else if (playerPage == 2) {
				// Going back refills slots 0 to 4 with members 0 to 4, again replacing and
				// destroying each slot's material copy.
				buttonPNext.transform.localScale = new Vector3(1, 1, 1);
				for (int count = 0; count < 5; count ++) {
					Material oldMaterial = playerOrgIco[count].material;
					playerOrgIco[count].material = new Material(oldMaterial);
					Destroy(oldMaterial);
					playerOrgIco[count].material.mainTexture = Resources.Load("PVZ/texture/org_ico/"+PVZ_organisms_manager.getOrgInfoByID((int)PVZ_XML_manager.GetValue(opponentDes.opponent.organisms[count].organisms_id)).Get_img_id()) as Texture2D;
					playerOrgQuality[count].spriteName = "quality_" + opponentDes.opponent.organisms[count].quality_id;
					playerOrgQuality[count].alpha = 1;
				}
				// Setting the page after the branch keeps presses alternating between 1 and 2.
				playerPage = 1 ;
			}
		}
	}
	
	
	private void meNextPage() {
		// Same paging as playerNextPage, for the local side's organisms and widgets.
		if (opponentDes.my.organisms.Count > 5) {
			for (int count = 0; count < 5; count ++) {
				meOrgIco[count].material.mainTexture = Resources.Load("PVZ/texture/ico_plantLock") as Texture2D ;
				meOrgQuality[count].alpha = 0 ;
			}
			if (mePage == 1) {
				buttonMNext.transform.localScale = new Vector3(-1, 1, 1);
				// With 8 members, page 2 fills slots 0 to 2 with members 5 to 7.
				for (int count = 0; count < opponentDes.my.organisms.Count - 5; count ++) {
					Material oldMaterial = meOrgIco[count].material;
					meOrgIco[count].material = new Material(oldMaterial);
					Destroy(oldMaterial);
					meOrgIco[count].material.mainTexture = Resources.Load("PVZ/texture/org_ico/"+PVZ_organisms_manager.getOrgInfoByID((int)PVZ_XML_manager.GetValue(opponentDes.my.organisms[count + 5].organisms_id)).Get_img_id()) as Texture2D;
					meOrgQuality[count].spriteName = "quality_" + opponentDes.my.organisms[count + 5].quality_id;
					meOrgQuality[count].alpha = 1;
				}
				mePage = 2 ;
			} else if (mePage == 2) {
				buttonMNext.transform.localScale = new Vector3(1, 1, 1);
				for (int count = 0; count < 5; count ++) {
					Material oldMaterial = meOrgIco[count].material;
					meOrgIco[count].material = new Material(oldMaterial);
					Destroy(oldMaterial);
					meOrgIco[count].material.mainTexture = Resources.Load("PVZ/texture/org_ico/"+PVZ_organisms_manager.getOrgInfoByID((int)PVZ_XML_manager.GetValue(opponentDes.my.organisms[count].organisms_id)).Get_img_id()) as Texture2D;
					meOrgQuality[count].spriteName = "quality_" + opponentDes.my.organisms[count].quality_id;
					meOrgQuality[count].alpha = 1;
				}
				mePage = 1 ;
			}
		}
	}
	
	/// <summary>
	/// Both panels tween to their anchors' world positions with easeOutQuad. The two tweens start
	/// together.
	/// </summary>
	private void moveTo() {
		Vector3 pos = point1.transform.position;
		iTween.MoveTo(meObj,iTween.Hash("position",pos,"easetype",iTween.EaseType.easeOutQuad));
		
		Vector3 pos2 = point2.transform.position;
		iTween.MoveTo(playerObj,iTween.Hash("position",pos2,"easetype",iTween.EaseType.easeOutQuad));
	}
	
}

/*
 * Shows an activity window whose content comes from the server. On opening it hides the background
 * and sends a "getanye" request. When that reply arrives, it is parsed into AYHD. The activity's
 * start, end and status go to the time-state manager. The activity type then picks a background
 * texture and the enter button's position. Clicking "ButtonToCave" first checks the player's
 * grade. It then closes this window and the integrate window and requests the cave with
 * full-screen loading on.
 */
using UnityEngine;

public class WindowActivityAYHD: NGUI_windowBase {
	ActivityAYHDClass		AYHD;
	public ActivityTimeStateManager		activityTimeStateManager;
	
	public UITexture			HDBG;
	public UIButton				EnterButton;
	
	protected override void begin () {
		base.begin();
		// The background stays hidden until a reply chooses its texture, and it stays hidden if
		// the type is not "1", "2" or "3".
		HDBG.gameObject.SetActive(false);
		
		SendAYHDRequest();
		
	}
	
	/*******************
	 *  发送阿元活动请求  *
	 ******************/
	void SendAYHDRequest()
	{
		string requestString = PVZ_networkManager.ServerPath+"/pvz/index.php/amf/api?m=guide&a=getanye&pvz_ios_cookie="+(PVZ_networkManager.PVZ_Cookie);
		PVZ_netNode_ctrl nodeTask = PVZ_networkManager.createNetNode(this, "getanye",-1,requestString);
		PVZ_networkManager.setFullScreentLoading(false);
		PVZ_networkManager.CleanNetNodeList();
		PVZ_networkManager.addNetNodeToList(nodeTask);
		PVZ_networkManager.beginNetNodeList();
	}
	
	Texture LoadTexture( string textureName ) {
		// If no asset exists at this Resources path or it is not a Texture, the "as" cast yields
		// null.
		return Resources.Load("PVZ/texture/ActivityIntegrate/AYHD/"+textureName) as Texture;	
	}
	
	void ShowAYHDActivity()
	{
		activityTimeStateManager.InitUI( AYHD.start, AYHD.end, AYHD.status );
		// Any other type string matches no case, so the button keeps its current position.
		switch( AYHD.type )
		{
			case "1":
				HDBG.mainTexture = LoadTexture("GuiJiao");
				HDBG.gameObject.SetActive(true);
				EnterButton.transform.localPosition = new Vector3( 295, -200, -108 );
				break;
			case "2":
				HDBG.mainTexture = LoadTexture("SiShen");
				HDBG.gameObject.SetActive(true);
				EnterButton.transform.localPosition = new Vector3( 114, -200, -108 );
				break;
			case "3":
				HDBG.mainTexture = LoadTexture("GuiShen");
				HDBG.gameObject.SetActive(true);
				EnterButton.transform.localPosition = new Vector3( 295, -200, -108 );
				break;
		}		
		
	}

	/*************************
	 * 网络消息处理
	 ************************/		
	public override void Event_NetMessage( PVZ_netNode_ctrl netNode, net_state state) {
		base.Event_NetMessage(netNode, state);
		if( !checkReturnData( netNode ) ) {
			return;
		}
		
		// Replies to other requests are skipped, as are "getanye" replies owned by another window.
		if(netNode.description == "getanye"  && netNode.GetFather() == this) {
			AYHD = PVZ_jsonManager.MapToActivityAYHDClass( netNode.netNode.text );
			ShowAYHDActivity();
		}
		
		
	}
	


	/************************************
	 * 按钮点击事件
	 ***********************************/
	public override void buttonEventBase(string gameObjName) {
		base.buttonEventBase(gameObjName);
		switch(gameObjName) {			
			case "ButtonToCave":
				GoToAHCave();
				break;
			
		}
	}
	
	void GoToAHCave()
	{
		
		// Players below grade 8 only get the banner, and no window is closed.
		if( game_manager.Player.grade < 8 )
		{
			game_manager.CreateYellowBanner( PVZ_XML_manager.getLanguageByName("@firstpage003"));
			return ;		
		}
		
		hideWindow();
		NGUI_manager.UIScaleRoot.transform.FindChild("PVZ_ActivityIntegrate").gameObject.GetComponent<PVZ_ActivityIntegrate>().hideWindow();
		string requestString = PVZ_networkManager.ServerPath+"/pvz/index.php/cave/index/id/"+game_manager.Player.Id.ToString()+"/type/"+"private_2"+"?pvz_ios_cookie="+(PVZ_networkManager.PVZ_Cookie);	
		PVZ_networkManager.setFullScreentLoading(true);
		PVZ_networkManager.CleanNetNodeList();
		PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(null,"private_2",15,requestString));
		PVZ_networkManager.beginNetNodeList();
		windowAnim = GUI_anim_class.None;	
		
	}

}

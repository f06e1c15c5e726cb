/*
 * Lets a new player choose a face and a nickname and registers them with the platform's verify
 * URL. On start it builds the face picker and asks the server for a random name that is not
 * already taken, retrying until it gets one. Pressing OK sends the escaped nickname and face ID; a
 * status "1" reply stores the session cookie and hands off to the SDK.
 */
using UnityEngine;


public class PVZ_windowInputName : NGUI_windowBase {
	public UIInputSaved inputName;
	public NGUI_buttonBase button_OK;
	private string yk_nickname;
	
	
		/// <summary>
		/// Random name last proposed; copied into the input only after the server reports it free.
		/// </summary>
		private string randomName;
	public NGUI_contentBase1 content;
	
	public UILabel Labelname;

	public Transform leftbutton;

	public Transform rightbutton;

	public Transform faceAppleReview;
	
	public PVZ_windowInputName()
	{
		
	}

	// Use this for initialization
	protected override void begin ()
	{
		base.begin ();
		
		//判断是否在AppleReview
		if(AppleGenuineManager.isReviewingByApple()){
			leftbutton.gameObject.SetActive(false);
			rightbutton.gameObject.SetActive(false);
			content.gameObject.SetActive(false);
			faceAppleReview.gameObject.SetActive(true);

		}else{
			faceAppleReview.gameObject.SetActive(false);
		}

		Labelname.text=PVZ_XML_manager.getLanguageByName("@IOS235");
		content.init(20);
		
		// Fetches a first random name as soon as the window opens.
		buttonEventBase("ButtonGetName");
	}
	
	
	public int getYK_FaceID()
	{
		// The face ID is parsed from the selected item's GameObject name, so those names must stay
		// numeric.
		string name=content.activeGameObj.name;

		if(AppleGenuineManager.isReviewingByApple()){
			name="06";
		}

		return (int)PVZ_XML_manager.GetValue(name);
	}
	
	public override void buttonEventBase (string gameObjName)
	{
		base.buttonEventBase (gameObjName);
		if(gameObjName=="button_left")
		{
			
			
			content.moveUp();
		}
		if(gameObjName=="button_right")
		{
			
			
			content.moveDown();
		}
		if(gameObjName=="button_ok")
		{
			
			
			//check the text is null;
			if(inputName.text==string.Empty||inputName.text==null)
			{
				NGUI_manager.Create_NGUI_MessageBoxError(PVZ_XML_manager.getLanguageByName("@IOS_error_007"),null);
				return;
			}
			yk_nickname=inputName.text;
			// With no verify URL, OK does nothing and shows no message.
			if(Android_SDK_Manager.verifyUrl==string.Empty||Android_SDK_Manager.verifyUrl==null)
				return;
			// The nickname is URL-escaped before it goes into the query string.
			yk_nickname=WWW.EscapeURL(yk_nickname);
			print(yk_nickname);
			string url=Android_SDK_Manager.verifyUrl+"&yk_nickname="+yk_nickname+"&yk_face="+getYK_FaceID().ToString();
			print(url);
			PVZ_netNode_ctrl node=PVZ_networkManager.createNetNode(this,"checkNickName",8070,url);	
			PVZ_networkManager.setFullScreentLoading(false);
			PVZ_networkManager.CleanNetNodeList();
			PVZ_networkManager.addNetNodeToList(node);
			PVZ_networkManager.beginNetNodeList();
			
		}
		
		//----get name-------------
		if(gameObjName=="ButtonGetName")
		{
			
			// Random.Range with int arguments excludes the upper bound, so sex is always 0 or 1.
			int sex=Random.Range(0,2);
			randomName=NameLibrary.getName(sex);
			string escapedName=WWW.EscapeURL(randomName);
			print(escapedName);
			string url=PVZ_networkManager.ServerPath+"/pvz/index.php/api/existsuser?nickname="+escapedName;
			print(url);
			PVZ_networkManager.CleanNetNodeList();
			PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this,"CheckName",12345,url));
			PVZ_networkManager.setFullScreentLoading(false);
			PVZ_networkManager.beginNetNodeList();
		}
		
		
	}
	public override void Event_NetMessage (PVZ_netNode_ctrl netNode, net_state state)
	{
		base.Event_NetMessage (netNode, state);	
		
		if(!checkReturnData(netNode))
		{
			return;
		}
		
		if(netNode.ID==8070)
		{
			string result=PVZ_jsonManager.getValueByKey(netNode.netNode.text,"status");
			// Status "0" shows the server's own msg text and keeps the window open.
			if(result=="0")
			{
				string message=PVZ_jsonManager.getValueByKey(netNode.netNode.text,"msg");
				NGUI_manager.Create_NGUI_MessageBoxError(message,this);
				
				return;
			}
			else if(result=="1")
			{
				hideWindow();
				PVZ_networkManager.PVZ_Cookie=PVZ_jsonManager.getValueByKey(netNode.netNode.text,"pvz_ios_cookie");
				// A reply without pvz_ios_cookie still closes the window, but shows an error with
				// the request URL.
				if(PVZ_networkManager.PVZ_Cookie==PVZ_jsonManager.NOT_GET_VALUE)
				{
					PVZ_Tools.OpenSimpleMessageWindow(PVZ_XML_manager.getLanguageByName("@IOS_error_013"),netNode.netNode.url);
				}
				
				
				if(Android_SDK_Manager.sdkManager==null)
					return;
				Android_SDK_Manager.getGoodsList();
				if(game_manager.plantform == pvz_plantform.pps) 
					Android_SDK_Manager.PPS_createRole();
				if(game_manager.plantform == pvz_plantform.pps_store)
					Android_SDK_Manager.PPS_createRole();
			}
		}
		if(netNode.ID == 12345 && netNode.description == "CheckName")
		{
			// Reply "1" means the name is taken; a new name is drawn and checked again, repeating
			// until another reply arrives.
			if(netNode.netNode.text == "1")
			{
				print("NickName is exits!");
				buttonEventBase("ButtonGetName");
			}
			else
			{
				inputName.text=randomName;
			}
		}
	}
}

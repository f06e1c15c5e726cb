/*
 * Shows the friends window with three tabs, recommended players, incoming requests and the current
 * friend list, and fills each tab from a server reply. Picking a tab in showWindow resets the
 * shared network queue, sends one request and hides the other tabs' panels. Event_NetMessage then
 * sorts replies by node ID into the matching content or table; empty lists hide a panel by scaling
 * it to zero rather than deactivating it. The static RequestCount and friendAdded hold state
 * across window instances, and SetRequestCount also updates the main window's badge. begin must
 * run before any tab is shown, because it creates the row list that clearing depends on.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVZ_windowFriends : NGUI_windowBase
{

	/// <summary>
	/// Static, so it survives the window closing; set only by the reply to node 1011.
	/// </summary>
	public static bool friendAdded=false;

	public PVZ_contentFriends contentBase;

	public List<PVZ_friendInfo> friendList;
	
	public PVZ_friendInfo friendinfo_iapply;

	public PVZ_contentMyFriends content;


	public List<PVZ_friendInfo> myfriendList;
	
	public UIPanel contentMyFriends;
	
	public UITable tableFriends;
	
	public GameObject pageSlider_recommand;
	
	public GameObject pageSlider_normal;

	public GameObject buttonOneKey;
	
	public TabSystemController TabController;

	/// <summary>
	/// Pending request count shared with the main window's friend button; change it through
	/// SetRequestCount so the badge stays in step.
	/// </summary>
	public static int RequestCount=0;
	
	public NGUI_canBlinkButton blinkButton;
	
	public static void SetRequestCount(int num)
	{
		RequestCount=num;
		if(NGUI_manager.mainWindow!=null)
			NGUI_manager.mainWindow.FriendTrans.GetComponent<PVZ_buttonFriend>().SetRequestCountLabel(RequestCount);
	}

	/// <summary>
	/// Rows currently in tableFriends; created in begin, and ClearTableFriends iterates it, so it
	/// must exist before showWindow runs.
	/// </summary>
	private List<PVZ_buttonToolMyFriends1> buttonFriendsList;
	

	public override void buttonEventBase (string gameObjName)
	{
		if(gameObjName=="Button_Recommend")
		{
			showWindow(0);
		}
		else if(gameObjName=="Button_AddFriends")
		{
			showWindow(1);
		}
		else if(gameObjName=="Button_MyFriends")
		{
			showWindow(2);
		}
		else if(gameObjName=="Button_Close")
		{
			// Close only notifies the main window; this handler does not hide the window itself.
			NGUI_manager.mainWindow.IsFinshFriendRequest();
		}
	}
	
	private void HideFriendsPanel()
	{
		ClearTableFriends();
		// Hidden by scaling to zero; the reply handler for node 11 scales it back to one when the
		// friend list is not empty.
		contentMyFriends.transform.localScale=Vector3.zero;
		
	}
	
	/// <summary>
	/// 0 = recommended (node 1010), 1 = requests (node 1012), 2 = my friends (XML node 11); the
	/// reply arrives later in Event_NetMessage.
	/// </summary>
	private void showWindow(int tabIndex)
	{
		pageSlider_recommand.SetActive(false);
		pageSlider_normal.SetActive(false);
		buttonOneKey.SetActive(true);
		PVZ_netNode_ctrl netNode=null;
		string url=string.Empty;
		if(tabIndex==0)
		{
			TabController.SetCurrentTabWithName("Button_Recommend");
	 		content.hideAllButton();
			HideFriendsPanel();
			contentBase.showAllButton();
			url=PVZ_networkManager.ServerPath+"/pvz/index.php/friend/getrec?pvz_ios_cookie="+PVZ_networkManager.PVZ_Cookie; 
			netNode=PVZ_networkManager.createNetNode(this,"getrec",1010,url);
		}
		else if(tabIndex==1)
		{
			TabController.SetCurrentTabWithName("Button_AddFriends");
			contentBase.hideAllButton();
			HideFriendsPanel();
			content.showAllButton();

			url=PVZ_networkManager.ServerPath+"/pvz/index.php/friend/getreq?pvz_ios_cookie="+PVZ_networkManager.PVZ_Cookie;
			netNode=PVZ_networkManager.createNetNode(this,"getreq",1012,url);	
		}
		
		else if(tabIndex==2)
		{
			TabController.SetCurrentTabWithName("Button_MyFriends");
			// The one-key button is turned on for every tab and switched off only here.
			buttonOneKey.SetActive(false);
			contentBase.hideAllButton();
			content.hideAllButton();
			netNode=PVZ_networkManager.createNetNodeFromXML(this, 11);	
		}
		// The queue is cleared before adding, so a request still pending from another tab is
		// dropped and only this tab's request runs.
		PVZ_networkManager.setFullScreentLoading(false);
		PVZ_networkManager.CleanNetNodeList();
		PVZ_networkManager.addNetNodeToList(netNode);
		PVZ_networkManager.beginNetNodeList();
		base.OnTapUpdate();

	}
	
	
	
	/// <summary>
	/// Rebuilds the table from scratch; i counts only the rows actually added, so skipped entries
	/// leave no gap in the name prefixes.
	/// </summary>
	private void createTableFriends(List<PVZ_friendInfo> friendsList)
	{
		int i=0;
		ClearTableFriends();
		foreach(PVZ_friendInfo info in friendsList)
		{
			// Entries with ID 1 never get a row; ID 1 is also the ID given to the placeholder in
			// the recommend branch.
			if(info.getID()==1)
				continue;
			AddFriendButtonToolToTable(info,i);
			i++;
		}
		// Invoke finds the method by its name string, so renaming RepositonTableFriends stops the
		// reposition without any compile error.
		base.Invoke("RepositonTableFriends",0.3f);
	}
	
	
	private void AddFriendButtonToolToTable(PVZ_friendInfo info,int count)
	{
		GameObject friendTool=game_manager.Create_NGUI_Obj("PVZ_buttonToolMyFriends1");
		friendTool.transform.parent=tableFriends.transform;
		friendTool.transform.localPosition=new Vector3(105,60,0);
		friendTool.transform.localScale=Vector3.one;
		// The index prefix gives each row a distinct name, e.g. count 3 yields "3" followed by the
		// prefab's name.
		friendTool.gameObject.name=count.ToString()+friendTool.gameObject.name;
		PVZ_buttonToolMyFriends1 friendRow=friendTool.GetComponent<PVZ_buttonToolMyFriends1>();
		buttonFriendsList.Add(friendRow);
		friendRow.setFatherWindow (this);
		friendRow.buttonDeleteFriend.init(info.getID().ToString(),info.getNickName());
		friendRow.buttonInteract.init(info.getID().ToString(),info.getNickName());
		friendRow.buttonDeleteFriend.setFatherWindow(this);
		friendRow.buttonInteract.setFatherWindow(this);
		
		
		friendRow.nickName.text=PVZ_XML_manager.getLanguageByName("@friends09")+":"+info.getNickName();
		friendRow.grade.text=PVZ_XML_manager.getLanguageByName("@friends17")+":"+info.getGrade();
		NGUI_manager.getSpriteName(friendRow.ico,info.getFaceUrl());
		if(info.getVip_grade()==0)
		{
			friendRow.vip_level.enabled=false;
		}
		else
		{
			friendRow.vip_level.enabled=true;
			// VIP grade 3 selects sprite "v3-1"; grade 0 hides the icon.
			friendRow.vip_level.spriteName="v"+info.getVip_grade().ToString()+"-1";
		}
		
	}
	
	
	
	private void ClearTableFriends()
	{
		
		foreach(PVZ_buttonToolMyFriends1 tool in buttonFriendsList)
		{
			// Destroys each row's GameObject; the list is cleared afterwards so no destroyed rows
			// stay referenced.
			NGUITools.Destroy(tool.gameObject);
		}
		buttonFriendsList.Clear();
		
	}
	private void RepositonTableFriends()
	{

		tableFriends.Reposition();
	}
	



	protected override void begin ()
	{
		base.begin ();
		contentBase.fatherWindow = this;
		content.fatherWindow=this;
		
		// Starts on the recommend layout; OnStartAnimComplete then picks the tab that is actually
		// loaded.
		contentBase.showAllButton();
		content.hideAllButton();
		
		
		blinkButton=NGUI_manager.mainWindow.friendIrequestOther.GetComponent<NGUI_canBlinkButton>();
		
		if(buttonFriendsList==null)
		{
			buttonFriendsList=new List<PVZ_buttonToolMyFriends1>();
		}

	}
	
	public override void OnStartAnimComplete ()
	{
		base.OnStartAnimComplete ();
		// With pending requests the window opens on the requests tab, otherwise on
		// recommendations.
		if(RequestCount>0)
		{
			showWindow(1);
			TabController.SetCurrentTabWithName("Button_AddFriends");
		}
		else
		{
			showWindow(0);
		}
	}

	public override void Event_NetMessage (PVZ_netNode_ctrl netNode, net_state state)
	{
		base.Event_NetMessage (netNode, state);
		
		
		// A failed reply shows a generic banner and skips every branch below.
		if(!checkReturnData(netNode))
		{
			game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@IOS077"));
			return;
		}
		
		
		
			
		// delete!
		if(netNode.ID==3333&&netNode.description=="DeleteFriend")
		{
			// The server answers with the literal text "true" on success; the friend list is then
			// fetched again through tab 2.
			if(netNode.netNode.text=="true")
			{
				game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@friends15"));
				showWindow(2);
			}
			else
			{
				game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@friends16"));
			}
		}
		// Handled only when this window created the node, so node-11 replies requested by other
		// windows or with a null father are ignored here.
		if(netNode.ID==11&&netNode.GetFather()==this)
		{
			// Rebuilds the player profile, which is where game_manager.Player.friends is read from
			// on the next line.
			PVZ_playerProfile_ctrl.CreatePlayer(null);
			
			
			List<PVZ_friendInfo> friends=game_manager.Player.friends;
			if(friends==null||friends.Count==0)
			{
				if(contentMyFriends.transform.localScale!=Vector3.zero)
		
					contentMyFriends.transform.localScale=Vector3.zero;
			}
			else
			{
				if(contentMyFriends.transform.localScale!=Vector3.one)
				contentMyFriends.transform.localScale=Vector3.one;
												
			}
			createTableFriends(friends);
		}
		

		if(netNode.ID==1010)
		{
			
			
			// During the tutorial the server reply is ignored and one local placeholder entry with
			// ID 1 is shown instead.
			if(game_manager.Player.newPlayer_win!=null)
			{
				PVZ_friendInfo info=new PVZ_friendInfo();
				info.setID(1);
				info.setGrade(1);
				info.setNickName(PVZ_XML_manager.getLanguageByName("@friends20"));
				info.setFaceUrl("test/1.jpg");
				info.setStat(0);
				friendList=new List<PVZ_friendInfo>();
				friendList.Add(info);
			}
			else
				friendList=GetRecFriendInfoFromJson(netNode.netNode.text);

			
			if(friendList==null||friendList.Count==0)
			{
				if(contentBase.transform.localScale!=Vector3.zero)
		
					contentBase.transform.localScale=Vector3.zero;
			}
			else
			{
				if(contentBase.transform.localScale!=Vector3.one)
				contentBase.transform.localScale=Vector3.one;
												
			}
			// Buttons and the page slider are shown only if the content reports it finished
			// loading after init.
			contentBase.init(friendList.Count);
			if(contentBase.loaded)
			{
				contentBase.showAllButton();
				pageSlider_recommand.SetActive(true);
			}
			
		}
		
		if(netNode.ID==1011)
		{
			if(netNode.netNode.text=="false")
			{
				// friendAdded records only the last reply; any text other than "true" or "false"
				// leaves it unchanged.
				friendAdded=false;
				game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@IOS077"));
				return;
			}
			if(netNode.netNode.text=="true")
			{
				friendAdded=true;
				
			}
		}
		//my friend
		if(netNode.ID==1012)
		{
			
			
			// Request entries use the second JSON mapping, which has no stat field.
			myfriendList=GetRecFriendInfoFromJson1(netNode.netNode.text);
			if(myfriendList==null||myfriendList.Count==0)
			{
				if(content.transform.localScale!=Vector3.zero)
		
					content.transform.localScale=Vector3.zero;
			}
			else
			{
				if(content.transform.localScale!=Vector3.one)
				content.transform.localScale=Vector3.one;

			
			}

			content.init(myfriendList.Count);
			if(content.loaded)
			{
				content.showAllButton();
			}
			// Unlike the recommend branch, the slider is shown even when the list is empty or the
			// content did not load.
			pageSlider_normal.SetActive(true);
		}
		if(netNode.ID==1013)
		{
			if(netNode.netNode.text=="false")
			{
				game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@IOS077"));
				return;
			}
			if(netNode.netNode.text=="true")
			{
				// An accepted request lowers the badge by one, but not below zero.
				if(RequestCount>0)
					RequestCount--;
				SetRequestCount(RequestCount);
				// After an accepted request the friend list node is queued again, replacing
				// anything pending in the network queue.
				PVZ_netNode_ctrl friendListNode=PVZ_networkManager.createNetNodeFromXML(null,11);
				PVZ_networkManager.setFullScreentLoading(false);
				PVZ_networkManager.CleanNetNodeList();
				PVZ_networkManager.addNetNodeToList(friendListNode);
				PVZ_networkManager.beginNetNodeList();
				
				
			}
		}
	}
	
	
	
	/// <summary>
	/// Maps each JSON entry into a PVZ_friendInfo; id and grade are parsed through GetValue and
	/// cast to int, and stat is copied as is.
	/// </summary>
	public List<PVZ_friendInfo> GetRecFriendInfoFromJson(string text)
	{
		PVZ_friendClass fClass=PVZ_jsonManager.MapToFriend(text);
		List<PVZ_friendInfo> friendsList=new List<PVZ_friendInfo>();
		
		for(int i=0;i<fClass.Count;i++)
		{
			PVZ_friendInfo info=new PVZ_friendInfo();
			info.setID((int)PVZ_XML_manager.GetValue(fClass[i].id));
			info.setNickName(fClass[i].nickname);
			info.setFaceUrl(fClass[i].face);
			info.setGrade((int)PVZ_XML_manager.GetValue(fClass[i].grade));
			info.setStat(fClass[i].stat);
			
			friendsList.Add(info);
		}
		
		return friendsList;
	}
	
	/// <summary>
	/// Same mapping as GetRecFriendInfoFromJson but from PVZ_getFriendClass, and without setting
	/// stat.
	/// </summary>
	public List<PVZ_friendInfo> GetRecFriendInfoFromJson1(string text)
	{
		PVZ_getFriendClass fClass=PVZ_jsonManager.MapToGetFriend(text);
		List<PVZ_friendInfo> friendsList=new List<PVZ_friendInfo>();
		
		for(int i=0;i<fClass.Count;i++)
		{
			PVZ_friendInfo info=new PVZ_friendInfo();
			info.setID((int)PVZ_XML_manager.GetValue(fClass[i].id));
			info.setNickName(fClass[i].nickname);
			info.setFaceUrl(fClass[i].face);
			info.setGrade((int)PVZ_XML_manager.GetValue(fClass[i].grade));
			
			friendsList.Add(info);
		}
		
		return friendsList;
	}

	public override void OnOverAnimComplete () {
		base.OnOverAnimComplete ();
		// At tutorial step 31, closing this window moves the tutorial on.
		if(game_manager.Player.newPlayer_win!=null&&game_manager.Player.newPlayer_win.STEP==31)
		{
			game_manager.Player.newPlayer_win.MoveNextStep();
			game_manager.Player.newPlayer_win.refresh();
		}
		
	}
}

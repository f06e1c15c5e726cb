/*
 * Drives an activity window with two tabs. On the first tab, activity points unlock three one-time
 * reward claims. On the second, a medal stack is spent at four price tiers: 3, 6, 10 and 15.
 * initPanle fills the task list, labels and button states from a PVZ_json_foractivity. Button
 * clicks queue server requests through PVZ_networkManager, and Event_NetMessage matches the
 * replies by node ID, updates local counts and the warehouse, shows an award window, and calls
 * refresh to redraw the buttons. DoUpdate eases the progress slider toward bar_value each frame,
 * while begin hides the main window and title and DoDisable reopens them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PVZ_window_activity : NGUI_windowBase
{
	/// <summary>
	/// Shows the raw activity-point string exactly as the server sent it.
	/// </summary>
	public  UILabel point;
	/// <summary>
	/// duihuan0/1/2 are the backgrounds of the three claim buttons (button_30/50/90). Their sprite
	/// switches between "duihuan0" when claimable and "duihuan1" when greyed.
	/// </summary>
	public  UISprite duihuan0;
	public  UISprite duihuan1;	
	public  UISprite duihuan2;
	/// <summary>
	/// duihuan03 to duihuan15 back the four medal-exchange buttons and switch sprites the same way,
	/// by comparing exchange_num with 3, 6, 10 and 15.
	/// </summary>
	public  UISprite duihuan03;
	public  UISprite duihuan06;
	public  UISprite duihuan10;
	public  UISprite duihuan15;		
	/// <summary>
	/// Claim buttons, reached in buttonEventBase under the object names "Button_30", "Button_50"
	/// and "Button_90". They are enabled or disabled through their collider.
	/// </summary>
	public  UIButton button_30;
	public  UIButton button_50;
	public  UIButton button_90;
	/// <summary>
	/// Medal-exchange buttons, reached in buttonEventBase as "Button_3", "Button_6", "Button_10"
	/// and "Button_15".
	/// </summary>
	public  UIButton button_03;
	public  UIButton button_06;
	public  UIButton button_10;
	public  UIButton button_15;	
	public  UILabel	 finish_count;		
	public  UISlider activity_bar;
	/// <summary>
	/// Target fill of activity_bar, set in initPanle as points / 100. DoUpdate moves the slider
	/// toward it instead of jumping there.
	/// </summary>
	private float bar_value;
	public  UIButton jiangli0bt;
	public  UIButton jiangli1bt;
	/// <summary>
	/// hy30/50/90 are shown on the first tab and hy03 to hy15 on the second. buttonEventBase and
	/// refresh toggle the two groups in opposite directions.
	/// </summary>
	public GameObject hy30;
	public GameObject hy50;
	public GameObject hy90;
	public GameObject hy03;
	public GameObject hy06;
	public GameObject hy10;
	public GameObject hy15;
	public UILabel jianglishuoming;
	public UILabel xunzhang_mun;
	/// <summary>
	/// Activity data from the last initPanle call. The click handlers read tool IDs from it and the
	/// claim replies write state into aTool, so initPanle must run before any of them.
	/// </summary>
	private PVZ_json_foractivity win_activity;
	/// <summary>
	/// Local medal count, read from the warehouse in initPanle. The exchange replies lower it
	/// directly, without waiting for the warehouse refresh.
	/// </summary>
	public int exchange_num;
	public PVZ_window_activity_tip win_tip;
	public PVZ_activity_cliox cliox;
	public GameObject point1;
	public GameObject point2;
	public GameObject point3;
	public GameObject point4;
	/// <summary>
	/// Table that holds one task box per activity task; setting repositionNow asks it to lay them
	/// out again.
	/// </summary>
	public UITable content;
	/// <summary>
	/// Tab control. refresh compares its activeButton with tapButtonList[0] to decide which tab
	/// group to show.
	/// </summary>
	public NGUI_TapContentBase tap;
	
	/// <summary>
	/// Medal-count label group, visible only on the second tab.
	/// </summary>
	public GameObject Xunzhang_label;
	
	/// <summary>
	/// Eases the slider toward bar_value each frame. With slider 0, target 0.5 and deltaTime 0.02,
	/// t is 0.04, so the value becomes 0.02. Each frame closes only a fraction of the gap, so the
	/// snap below is needed to ever reach the target exactly and stop the work.
	/// </summary>
	protected override void DoUpdate ()
	{
		base.DoUpdate ();		
		if( activity_bar.sliderValue != bar_value )
		{
			activity_bar.sliderValue = Mathf.Lerp( activity_bar.sliderValue , bar_value , Time.deltaTime * 2f );
			// Lerp only approaches the target, so within 0.001 the value is set exactly. This
			// makes the inequality above false and ends further updates.
			if( Mathf.Abs( activity_bar.sliderValue - bar_value ) <= 0.001f )
			{
				activity_bar.sliderValue = bar_value;
			}
		}		
	}
	
		
	/// <summary>
	/// Runs when the window opens. It hides the main window and player title (DoDisable reopens
	/// them), selects the first tab, then runs the new-player tips check.
	/// </summary>
	protected override void begin ()
	{
		base.begin ();
		if( NGUI_manager.mainWindow != null )
		NGUI_manager.mainWindow.hideWindow();
		if( NGUI_manager.playerTitle != null )
		NGUI_manager.playerTitle.hideWindow();
		this.tap.changeTapPage( this.tap.tapButtonList[0]);
		// A failure in the tips check is only printed, so the tab sync below still happens.
		try
		{
			PVZ_NewPlayerTipsManager.CheckShowNewPlayerTips(PVZ_NewPlayerTipsManager.PlacesForNewPlayerTips.activity, this);
		}
		catch(Exception ex)
		{
			pvz_monobase.print(ex.Message);
		}
		
		// Applies the first tab's visibility (claim buttons shown, medal group hidden) so it
		// matches the tab selected above.
		buttonEventBase( "TagButton_0" );
	}
	
	
	/// <summary>
	/// Hides every reward group and the medal label. initPanle and the tab buttons later show the
	/// right group again.
	/// </summary>
	public void inLoading()
	{
		this.Xunzhang_label.SetActive( false );
		this.hy30.SetActive( false );
		this.hy50.SetActive( false );
		this.hy90.SetActive( false );
		this.hy03.SetActive( false );
		this.hy06.SetActive( false );
		this.hy10.SetActive( false );
		this.hy15.SetActive( false );
	}
	
	/// <summary>
	/// Fills the window from server data. It stores the data, shows the points, mirrors them into
	/// the player record and reads the medal count. Then, for each task, it builds a box and
	/// redraws every button state.
	/// </summary>
	public void initPanle( PVZ_json_foractivity activity )
	{		
		win_activity = activity;
		gameObject.SetActive( true );
		point.text = activity.allAPoint;//显示活动点
		
		// GetValue turns the point string into a number, which is cast to int for the player
		// record.
		game_manager.Player.activity = (int)PVZ_XML_manager.GetValue( activity.allAPoint );
		
		PVZ_Tool_info tool;
		// Medal count comes from the tool-509 stack. If the player has none, it is 0.
		tool = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(509);
		if( tool != null )
		{
			exchange_num = tool.Get_amount();
		}
		else
		{
			exchange_num = 0;
		}
		xunzhang_mun.text =  exchange_num + "";//显示勋章数量
		finish_count.text =  activity.task.finish_num + "";//完成的日常活动的数量。
		
		// Everything from here to the end of the loop runs once per task, so the button, bar and
		// visibility updates are repeated for every task. With an empty task list none of them
		// run, and bar_value keeps its old value.
		for( int i = 0 ; i < activity.task.item.Count; i ++ )
		{
			PVZ_window_activity_Box taskBox = game_manager.Create_NGUI_Obj( "PVZ_window_activity_Box" ).GetComponent<PVZ_window_activity_Box>();
			// Pending boxes are named "111" and completed ones are renamed "999" below, so the two
			// kinds can be told apart by name under content.
			taskBox.gameObject.name = "111";
			taskBox.gameObject.transform.parent = content.transform;
			// The box is parented to content before its local position and scale are set, so these
			// values are relative to the table.
			taskBox.transform.localPosition = new Vector3(0, 5, -10);
			taskBox.transform.localScale = new Vector3(1, 1, 1);
			taskBox.qName.text = activity.task.item[i].name;
			// Shows progress as count/finish, for example "3/5".
			taskBox.isDone.text = activity.task.item[i].count + "/" + activity.task.item[i].finish;
			taskBox.qNum.text = "";
			// The two values are compared as numbers, not strings. count "5" with finish "5"
			// counts as done; "3" with "5" does not.
			if( PVZ_XML_manager.GetValue( activity.task.item[i].count )  >= PVZ_XML_manager.GetValue( activity.task.item[i].finish ) )
			{
				taskBox.gameObject.name = "999";
				// Only completed tasks show the "+points" reward; pending ones keep the empty text
				// set above.
				taskBox.qNum.text = "+" + activity.task.item[i].aPoint;//奖励的活跃点数
				taskBox.qName.color = Color.green;
				taskBox.qNum.color = Color.green;
				taskBox.isDone.color = Color.green;
				
				taskBox.qName.effectStyle = UILabel.Effect.Outline;
				taskBox.qName.effectColor = new Color(0, 0, 0, 1);
				taskBox.isDone.effectStyle = UILabel.Effect.Outline;
				taskBox.isDone.effectColor = new Color(0, 0, 0, 1);
				taskBox.qNum.effectStyle = UILabel.Effect.Outline;
				taskBox.qNum.effectColor = new Color(0, 0, 0, 1);
				
			}
		
			// State "2" makes the first claim button usable. States "1" and "3" grey it out and
			// turn off its collider so it ignores clicks. Any other value leaves the button as it
			// was.
			if (activity.aTool[0].state == "1")
			{
				duihuan0.spriteName = "duihuan1";
				(button_30.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.2f, 0.2f, 0.2f);
				button_30.collider.enabled = false;
			}
			else if (activity.aTool[0].state == "2")
			{
				duihuan0.spriteName = "duihuan0";
				(button_30.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.4f, 0.1f, 0.1f);
				button_30.collider.enabled = true;
			}
			else if (activity.aTool[0].state == "3")
			{
				duihuan0.spriteName = "duihuan1";
				(button_30.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.2f, 0.2f, 0.2f);
				button_30.collider.enabled = false;
			}
			
			
			if (activity.aTool[1].state == "1")
			{
				duihuan1.spriteName = "duihuan1";
				(button_50.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.2f, 0.2f, 0.2f);
				button_50.collider.enabled = false;
			}
			else if (activity.aTool[1].state == "2")
			{
				duihuan1.spriteName = "duihuan0";
				(button_50.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.4f, 0.1f, 0.1f);
				button_50.collider.enabled = true;
			}
			else if (activity.aTool[1].state == "3")
			{
				duihuan1.spriteName = "duihuan1";
				(button_50.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.2f, 0.2f, 0.2f);
				button_50.collider.enabled = false;
			}

	        if (activity.aTool[2].state == "1")
	        {
	            duihuan2.spriteName = "duihuan1";
	            (button_90.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.2f, 0.2f, 0.2f);
	            button_90.collider.enabled = false;
	        }
	        else if (activity.aTool[2].state == "2")
	        {
	            duihuan2.spriteName = "duihuan0";
	            (button_90.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.4f, 0.1f, 0.1f);
	            button_90.collider.enabled = true;
	        }
	        else if (activity.aTool[2].state == "3")
	        {
	            duihuan2.spriteName = "duihuan1";
	            (button_90.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.2f, 0.2f, 0.2f);
	            button_90.collider.enabled = false;
	        }

			// The medal buttons depend only on exchange_num. With 7 medals, the 3 and 6 tiers are
			// enabled and the 10 and 15 tiers are greyed out.
			if (exchange_num >= 3)
			{
				duihuan03.spriteName = "duihuan0";
				(button_03.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.4f, 0.1f, 0.1f);
				button_03.collider.enabled = true;//名称改为可以兑换
			}
			else
			{
				duihuan03.spriteName = "duihuan1";
				(button_03.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.2f, 0.2f, 0.2f);
				button_03.collider.enabled = false;
			}
			
			
			if (exchange_num >= 6)
			{
				duihuan06.spriteName = "duihuan0";
				(button_06.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.4f, 0.1f, 0.1f);
				button_06.collider.enabled = true;//名称改为可以兑换
			}
			else
			{
				duihuan06.spriteName = "duihuan1";//变灰
				(button_06.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.2f, 0.2f, 0.2f);
				button_06.collider.enabled = false;
			}
			
			if (exchange_num >= 10)
			{
				duihuan10.spriteName = "duihuan0";
				(button_10.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.4f, 0.1f, 0.1f);
				button_10.collider.enabled = true;//名称改为可以兑换
			}
			else
			{
				duihuan10.spriteName = "duihuan1";//变灰
				(button_10.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.2f, 0.2f, 0.2f);
				button_10.collider.enabled = false;
			}
			
			if (exchange_num >= 15)
			{
				duihuan15.spriteName = "duihuan0";
				(button_15.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.4f, 0.1f, 0.1f);
				button_15.collider.enabled = true;//名称改为可以兑换
			}
			else
			{
				duihuan15.spriteName = "duihuan1";//变灰
				(button_15.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.2f, 0.2f, 0.2f);
				button_15.collider.enabled = false;
			}
			
			
			// Points are mapped onto the slider's 0–1 range by dividing by 100, so "60" gives 0.6.
			bar_value = PVZ_XML_manager.GetValue( activity.allAPoint ) / 100f;
			// Hides the medal group even if the second tab is active; the claim group is left as
			// it was.
			this.Xunzhang_label.SetActive( false );
			this.hy03.SetActive( false );
			this.hy06.SetActive( false );
			this.hy10.SetActive( false );
			this.hy15.SetActive( false );
			
			// Gives the box a reference to this window.
			taskBox.setFatherWindow( this );
			// Asks the table to lay out again after the new child is added.
			this.content.repositionNow = true;
		}
	}

	/// <summary>
	/// Reopens the main window and title that begin hid.
	/// </summary>
	public override void DoDisable()
	{
		base.DoDisable();
		NGUI_manager.openWindow("PVZ_windowMain");
		NGUI_manager.openWindow("PVZ_title");
	}
	
	/// <summary>
	/// Handles clicks by object name. Each network branch clears the queued requests, turns off
	/// background running and full-screen loading, and builds a request with the chosen tool ID and
	/// the session cookie. It then queues the request under its own node ID and starts the queue;
	/// Event_NetMessage uses that ID to match the reply.
	/// </summary>
	public override void buttonEventBase( string gameObjName )
	{
		base.buttonEventBase( gameObjName );
		if(gameObjName == "Button_tosign")
		{
			 // Requests the player's sign-in info; the reply arrives as node 317.
			 PVZ_networkManager.CleanNetNodeList();
			 PVZ_networkManager.runInBackGround = false;
			 PVZ_networkManager.setFullScreentLoading(false);
			 string sourceUrl = PVZ_networkManager.ServerPath + "/pvz/index.php/sign/GetPlayerSignInfo?pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
			 PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, "GetPlayerSignInfo", 317, sourceUrl));
			 PVZ_networkManager.beginNetNodeList();
		}
		else if ( gameObjName == "Button_3" )
		{
			 // The exchange branches map Button_3/6/10/15 to exchange[0..3] and to node IDs
			 // 420–423. They index win_activity, so initPanle must have run first.
			 PVZ_networkManager.CleanNetNodeList();
			 PVZ_networkManager.runInBackGround = false;
			 PVZ_networkManager.setFullScreentLoading(false);
			 string sourceUrl = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=ApiActivity&a=exchange&par[]=" +		 win_activity.exchange[0].toolId + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
			 PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, "Activity", 420, sourceUrl));
			 PVZ_networkManager.beginNetNodeList();
		}
		else if ( gameObjName == "Button_6" )
		{
			 PVZ_networkManager.CleanNetNodeList();
			 PVZ_networkManager.runInBackGround = false;
			 PVZ_networkManager.setFullScreentLoading(false);
			 string sourceUrl = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=ApiActivity&a=exchange&par[]=" +		 win_activity.exchange[1].toolId + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
			 PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, "Activity", 421, sourceUrl));
			 PVZ_networkManager.beginNetNodeList();
		}
		else if ( gameObjName == "Button_10" )
		{
			 PVZ_networkManager.CleanNetNodeList();
			 PVZ_networkManager.runInBackGround = false;
			 PVZ_networkManager.setFullScreentLoading(false);
			 string sourceUrl = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=ApiActivity&a=exchange&par[]=" +		 win_activity.exchange[2].toolId + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
			 PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, "Activity", 422, sourceUrl));
			 PVZ_networkManager.beginNetNodeList();
		}
		else if ( gameObjName == "Button_15" )
		{
			 PVZ_networkManager.CleanNetNodeList();
			 PVZ_networkManager.runInBackGround = false;
			 PVZ_networkManager.setFullScreentLoading(false);
			 string sourceUrl = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=ApiActivity&a=exchange&par[]=" +		 win_activity.exchange[3].toolId + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
			 PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, "Activity", 423, sourceUrl));
			 PVZ_networkManager.beginNetNodeList();
		}
		else if ( gameObjName == "Button_30" )
		{
			 // The claim branches map Button_30/50/90 to aTool[0..2] and to node IDs 424–426. They
			 // use the getactTool action instead of exchange.
			 PVZ_networkManager.CleanNetNodeList();
			 PVZ_networkManager.runInBackGround = false;
			 PVZ_networkManager.setFullScreentLoading(false);
			 string sourceUrl = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=ApiActivity&a=getactTool&par[]=" +		 win_activity.aTool[0].toolId + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
			 PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, "Activity", 424, sourceUrl));
			 PVZ_networkManager.beginNetNodeList();
		}
		else if ( gameObjName == "Button_50" )
		{
			 PVZ_networkManager.CleanNetNodeList();
			 PVZ_networkManager.runInBackGround = false;
			 PVZ_networkManager.setFullScreentLoading(false);
			 string sourceUrl = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=ApiActivity&a=getactTool&par[]=" +		 win_activity.aTool[1].toolId + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
			 PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, "Activity", 425, sourceUrl));
			 PVZ_networkManager.beginNetNodeList();
		}
		else if ( gameObjName == "Button_90" )
		{
			 PVZ_networkManager.CleanNetNodeList();
			 PVZ_networkManager.runInBackGround = false;
			 PVZ_networkManager.setFullScreentLoading(false);
			 string sourceUrl = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=ApiActivity&a=getactTool&par[]=" +		 win_activity.aTool[2].toolId + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
			 PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, "Activity", 426, sourceUrl));
			 PVZ_networkManager.beginNetNodeList();
		}
		else if( gameObjName == "TagButton_0" )
		{
			this.Xunzhang_label.SetActive( false );
			this.hy03.SetActive( false );
			this.hy06.SetActive( false );
			this.hy10.SetActive( false );
			this.hy15.SetActive( false );
			hy30.SetActive( true );
			hy50.SetActive( true );
			hy90.SetActive( true );
		}
		else if( gameObjName == "TagButton_1" )
		{
			this.Xunzhang_label.SetActive( true );
			this.hy03.SetActive( true );
			this.hy06.SetActive( true );
			this.hy10.SetActive( true );
			this.hy15.SetActive( true );
			hy30.SetActive( false );
			hy50.SetActive( false );
			hy90.SetActive( false );
		}
		
	}
	
	
	/// <summary>
	/// Dispatches replies by node ID; the checks are separate ifs and only the one matching the ID
	/// runs. For each exchange and claim reply, success means the reply text equals one specific
	/// tool ID; any other text changes nothing.
	/// </summary>
	public override void	Event_NetMessage( PVZ_netNode_ctrl netNode ,net_state state )
	{
		base.Event_NetMessage( netNode ,state );
		
		// Node 14 is the warehouse refresh queued after an exchange, and its reply updates the
		// warehouse.
		if( netNode.ID == 14 )
		{
			pvz_wareHouseManager.updateWareHouse(netNode);
		}
		
		
		if( netNode.ID == 317 )
		{
			PVZ_signWindowNew.j = 0; //点击后再刷新签到数据
			// Parses the sign reply, opens the sign window with it and hides this window.
			PVZ_signNewClass signData = PVZ_jsonManager.MapToPVZ_signNewClass(netNode.netNode.text);
			NGUI_manager.openWindow( "PVZ_signWindowNew" ).GetComponentInChildren<PVZ_signWindowNew>().InitSignAndLianXuSignAward( signData );
			gameObject.SetActive (false);
		}
		
		if( netNode.ID == 420 )
		{//兑换道具
			// On success the cost is subtracted locally. It is 3 here, matching the >= 3 gate, so
			// 7 medals become 4.
			if( netNode.netNode.text == "513" )
			{
				exchange_num -= 3;
				xunzhang_mun.text =  exchange_num + "";				
				
				// Queues a warehouse refresh as node 14, clearing the queue first. Its reply is
				// handled at the top of this method.
				PVZ_netNode_ctrl wareHouseNode = PVZ_networkManager.createNetNodeFromXML( this , 14 );
				PVZ_networkManager.CleanNetNodeList();
				PVZ_networkManager.setFullScreentLoading(false);
				PVZ_networkManager.addNetNodeToList( wareHouseNode );
				PVZ_networkManager.beginNetNodeList();
				
				// The reward shown is the reply text itself used as a tool ID, with amount 1.
				json_battle_reward_toolinfo toolInfo = new json_battle_reward_toolinfo();
				toolInfo.id = netNode.netNode.text;
				toolInfo.amount = "1";
				List< json_battle_reward_toolinfo > toolList = new List< json_battle_reward_toolinfo >();
				toolList.Add( toolInfo );
				
				PVZ_windowbattleAward win = NGUI_manager.openWindow("PVZ_windowbattleAward").GetComponent<PVZ_windowbattleAward>();
				
				win.ShowShareButton(false);
				win.awardList_tool = toolList;
				// Adds each listed reward to the local warehouse right away, before the node 14
				// reply arrives.
				foreach(json_battle_reward_toolinfo info in win.awardList_tool)
				{
					pvz_wareHouseManager.addTool( (int)PVZ_XML_manager.GetValue( info.id ) , (int)PVZ_XML_manager.GetValue( info.amount ) );
				}
				// Redraws the buttons with the lowered exchange_num; 4 medals leave only the 3
				// tier enabled.
				refresh();

			}
		}
		
		if( netNode.ID == 421 )
		{//兑换道具
			if( netNode.netNode.text == "514" )
			{
				// Same flow as node 420 with a cost of 6. 7 medals become 1, and refresh then
				// greys out every tier.
				exchange_num -= 6;
				xunzhang_mun.text =  exchange_num + "";
				
				PVZ_netNode_ctrl wareHouseNode = PVZ_networkManager.createNetNodeFromXML( this , 14 );
				PVZ_networkManager.CleanNetNodeList();
				PVZ_networkManager.setFullScreentLoading(false);
				PVZ_networkManager.addNetNodeToList( wareHouseNode );
				PVZ_networkManager.beginNetNodeList();
				
				
				json_battle_reward_toolinfo toolInfo = new json_battle_reward_toolinfo();
				toolInfo.id = netNode.netNode.text;
				toolInfo.amount = "1";
				List< json_battle_reward_toolinfo > toolList = new List< json_battle_reward_toolinfo >();
				toolList.Add( toolInfo );
				
				PVZ_windowbattleAward win = NGUI_manager.openWindow("PVZ_windowbattleAward").GetComponent<PVZ_windowbattleAward>();
				
				win.awardList_tool = toolList;
				win.ShowShareButton(false);
				foreach(json_battle_reward_toolinfo info in win.awardList_tool)
				{
					pvz_wareHouseManager.addTool( (int)PVZ_XML_manager.GetValue( info.id ) , (int)PVZ_XML_manager.GetValue( info.amount ) );
				}
				refresh();
				
			}
		}
		if( netNode.ID == 422 )
		{//兑换道具
			if( netNode.netNode.text == "515" )
			{
				// Same flow as node 420 with a cost of 10.
				exchange_num -= 10;
				xunzhang_mun.text =  exchange_num + "";
	
				
				PVZ_netNode_ctrl wareHouseNode = PVZ_networkManager.createNetNodeFromXML( this , 14 );
				PVZ_networkManager.CleanNetNodeList();
				PVZ_networkManager.setFullScreentLoading(false);
				PVZ_networkManager.addNetNodeToList( wareHouseNode );
				PVZ_networkManager.beginNetNodeList();
				
				
				json_battle_reward_toolinfo toolInfo = new json_battle_reward_toolinfo();
				toolInfo.id = netNode.netNode.text;
				toolInfo.amount = "1";
				List< json_battle_reward_toolinfo > toolList = new List< json_battle_reward_toolinfo >();
				toolList.Add( toolInfo );
				
				PVZ_windowbattleAward win = NGUI_manager.openWindow("PVZ_windowbattleAward").GetComponent<PVZ_windowbattleAward>();

				win.awardList_tool = toolList;
				win.ShowShareButton(false);
				foreach(json_battle_reward_toolinfo info in win.awardList_tool)
				{
					pvz_wareHouseManager.addTool( (int)PVZ_XML_manager.GetValue( info.id ) , (int)PVZ_XML_manager.GetValue( info.amount ) );
				}
				refresh();
				
			}
		}
		if( netNode.ID == 423 )
		{//兑换道具
			if( netNode.netNode.text == "516" )
			{
				// Same flow as node 420 with a cost of 15.
				exchange_num -= 15;
				xunzhang_mun.text =  exchange_num + "";
				
				PVZ_netNode_ctrl wareHouseNode = PVZ_networkManager.createNetNodeFromXML( this , 14 );
				PVZ_networkManager.CleanNetNodeList();
				PVZ_networkManager.setFullScreentLoading(false);
				PVZ_networkManager.addNetNodeToList( wareHouseNode );
				PVZ_networkManager.beginNetNodeList();
				
				json_battle_reward_toolinfo toolInfo = new json_battle_reward_toolinfo();
				toolInfo.id = netNode.netNode.text;
				toolInfo.amount = "1";
				List< json_battle_reward_toolinfo > toolList = new List< json_battle_reward_toolinfo >();
				toolList.Add( toolInfo );
				
				PVZ_windowbattleAward win = NGUI_manager.openWindow("PVZ_windowbattleAward").GetComponent<PVZ_windowbattleAward>();
				
				win.awardList_tool = toolList;
					win.ShowShareButton(false);
				foreach(json_battle_reward_toolinfo info in win.awardList_tool)
				{
					pvz_wareHouseManager.addTool( (int)PVZ_XML_manager.GetValue( info.id ) , (int)PVZ_XML_manager.GetValue( info.amount ) );
				}
				refresh();
				
			}
		}
		if( netNode.ID == 424 )
		{//兑换道具
			if( netNode.netNode.text == "510" )
			{
				// Marks the first claim as state "1" locally, so refresh greys it out and disables
				// its collider without reloading the activity data. Claims do not change
				// exchange_num or queue a warehouse refresh.
				win_activity.aTool[0].state = "1";
				
				json_battle_reward_toolinfo toolInfo = new json_battle_reward_toolinfo();
				toolInfo.id = netNode.netNode.text;
				toolInfo.amount = "1";
				List< json_battle_reward_toolinfo > toolList = new List< json_battle_reward_toolinfo >();
				toolList.Add( toolInfo );
				
				PVZ_windowbattleAward win = NGUI_manager.openWindow("PVZ_windowbattleAward").GetComponent<PVZ_windowbattleAward>();
				
				win.awardList_tool = toolList;
				win.ShowShareButton(false);
				foreach(json_battle_reward_toolinfo info in win.awardList_tool)
				{
					pvz_wareHouseManager.addTool( (int)PVZ_XML_manager.GetValue( info.id ) , (int)PVZ_XML_manager.GetValue( info.amount ) );
				}
				refresh();
			}
		}
		if( netNode.ID == 425 )
		{//兑换道具
			if( netNode.netNode.text == "511" )
			{
				// Same as node 424, for the second claim.
				win_activity.aTool[1].state = "1";
				
				json_battle_reward_toolinfo toolInfo = new json_battle_reward_toolinfo();
				toolInfo.id = netNode.netNode.text;
				toolInfo.amount = "1";
				List< json_battle_reward_toolinfo > toolList = new List< json_battle_reward_toolinfo >();
				toolList.Add( toolInfo );
				
				PVZ_windowbattleAward win = NGUI_manager.openWindow("PVZ_windowbattleAward").GetComponent<PVZ_windowbattleAward>();
				
				win.awardList_tool = toolList;
				win.ShowShareButton(false);
				foreach(json_battle_reward_toolinfo info in win.awardList_tool)
				{
					pvz_wareHouseManager.addTool( (int)PVZ_XML_manager.GetValue( info.id ) , (int)PVZ_XML_manager.GetValue( info.amount ) );
				}
				refresh();
			}
		}
		if( netNode.ID == 426 )
		{//兑换道具
				if( netNode.netNode.text == "512")
				{
					// Same as node 424, for the third claim.
					win_activity.aTool[2].state = "1";
				
					json_battle_reward_toolinfo toolInfo = new json_battle_reward_toolinfo();
					toolInfo.id = netNode.netNode.text;
					toolInfo.amount = "1";
					List< json_battle_reward_toolinfo > toolList = new List< json_battle_reward_toolinfo >();
					toolList.Add( toolInfo );
					
					PVZ_windowbattleAward win = NGUI_manager.openWindow("PVZ_windowbattleAward").GetComponent<PVZ_windowbattleAward>();
					
					win.awardList_tool = toolList;
					win.ShowShareButton(false);
					foreach(json_battle_reward_toolinfo info in win.awardList_tool)
					{
						pvz_wareHouseManager.addTool( (int)PVZ_XML_manager.GetValue( info.id ) , (int)PVZ_XML_manager.GetValue( info.amount ) );
					}
					refresh();
				}
		}
	}
	/// <summary>
	/// Redraws the window after a reply without rebuilding the task boxes. It re-activates the
	/// window, reapplies claim states from win_activity.aTool and medal tiers from exchange_num,
	/// then shows the group for the active tab.
	/// </summary>
	public void refresh()
	{
		this.gameObject.SetActive(true);
		// Uses the same state rules as initPanle: "2" enables, "1" and "3" disable, and any other
		// value leaves the button untouched.
		if (win_activity.aTool[0].state == "1")
		{
			duihuan0.spriteName = "duihuan1";
			(button_30.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.2f, 0.2f, 0.2f);
			button_30.collider.enabled = false;
		}
		else if (win_activity.aTool[0].state == "2")
		{
			duihuan0.spriteName = "duihuan0";
			(button_30.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.4f, 0.1f, 0.1f);
			button_30.collider.enabled = true;
		}
		else if (win_activity.aTool[0].state == "3")
		{
			duihuan0.spriteName = "duihuan1";
			(button_30.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.2f, 0.2f, 0.2f);
			button_30.collider.enabled = false;
		}
		
		
		if (win_activity.aTool[1].state == "1")
		{
			duihuan1.spriteName = "duihuan1";
			(button_50.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.2f, 0.2f, 0.2f);
			button_50.collider.enabled = false;
		}
		else if (win_activity.aTool[1].state == "2")
		{
			duihuan1.spriteName = "duihuan0";
			(button_50.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.4f, 0.1f, 0.1f);
			button_50.collider.enabled = true;
		}
		else if (win_activity.aTool[1].state == "3")
		{
			duihuan1.spriteName = "duihuan1";
			(button_50.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.2f, 0.2f, 0.2f);
			button_50.collider.enabled = false;
		}

        if (win_activity.aTool[2].state == "1")
        {
            duihuan2.spriteName = "duihuan1";
            (button_90.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.2f, 0.2f, 0.2f);
            button_90.collider.enabled = false;
        }
        else if (win_activity.aTool[2].state == "2")
        {
            duihuan2.spriteName = "duihuan0";
            (button_90.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.4f, 0.1f, 0.1f);
            button_90.collider.enabled = true;
        }
        else if (win_activity.aTool[2].state == "3")
        {
            duihuan2.spriteName = "duihuan1";
            (button_90.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.2f, 0.2f, 0.2f);
            button_90.collider.enabled = false;
        }

		// Each tier threshold equals the cost subtracted for it in Event_NetMessage, so a tier is
		// enabled only while exchange_num covers its own cost.
		if (exchange_num >= 3)
		{
			duihuan03.spriteName = "duihuan0";
			(button_03.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.4f, 0.1f, 0.1f);
			button_03.collider.enabled = true;//名称改为可以兑换
		}
		else
		{
			duihuan03.spriteName = "duihuan1";
			(button_03.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.2f, 0.2f, 0.2f);
			button_03.collider.enabled = false;
		}
		
		if (exchange_num >= 6)
		{
			duihuan06.spriteName = "duihuan0";
			(button_06.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.4f, 0.1f, 0.1f);
			button_06.collider.enabled = true;//名称改为可以兑换
		}
		else
		{
			duihuan06.spriteName = "duihuan1";//变灰
			(button_06.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.2f, 0.2f, 0.2f);
			button_06.collider.enabled = false;
		}
		
		if (exchange_num >= 10)
		{
			duihuan10.spriteName = "duihuan0";
			(button_10.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.4f, 0.1f, 0.1f);
			button_10.collider.enabled = true;//名称改为可以兑换
		}
		else
		{
			duihuan10.spriteName = "duihuan1";//变灰
			(button_10.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.2f, 0.2f, 0.2f);
			button_10.collider.enabled = false;
		}
		
		if (exchange_num >= 15)
		{
			duihuan15.spriteName = "duihuan0";
			(button_15.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.4f, 0.1f, 0.1f);
			button_15.collider.enabled = true;//名称改为可以兑换
		}
		else
		{
			duihuan15.spriteName = "duihuan1";//变灰
			(button_15.transform.Find("Label").GetComponent<UILabel>()).effectColor = new Color(0.2f, 0.2f, 0.2f);
			button_15.collider.enabled = false;
		}


		// Unlike initPanle, which only hides the medal group, this restores whichever group
		// matches the active tab.
		if( tap.activeButton == tap.tapButtonList[ 0 ] )
		{
			this.Xunzhang_label.SetActive( false );
			this.hy03.SetActive( false );
			this.hy06.SetActive( false );
			this.hy10.SetActive( false );
			this.hy15.SetActive( false );
			hy30.SetActive( true );
			hy50.SetActive( true );
			hy90.SetActive( true );
		}
		else
		{
			this.Xunzhang_label.SetActive( true );
			this.hy03.SetActive( true );
			this.hy06.SetActive( true );
			this.hy10.SetActive( true );
			this.hy15.SetActive( true );
			hy30.SetActive( false );
			hy50.SetActive( false );
			hy90.SetActive( false );
		}
	}
}

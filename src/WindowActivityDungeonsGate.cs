/*
 * A window that shows up to twelve activity dungeon gates. Gate data reaches
 * SetActivityDungeonsGate either from outside or from a getAllLevels reply (node 100) handled in
 * Event_NetMessage. That method hides the main window, the title and the parent, fills each
 * ChapterButton, shows the activity time span and hands on the help tips. Clicking a gate that has
 * tries left opens the plant choose window, loaded with that gate's monsters and reward tools. The
 * dungeon id and the max attack count live in static fields so they carry between calls, and
 * replies render into the static Instance.
 */
using UnityEngine;
using LitJson;
using System;
using DungeonsTools;
using Task.Config;

public class WindowActivityDungeonsGate : NGUI_windowBase
{
	/// <summary>
	/// Set in begin; when it is null, a node-100 reply parses but shows no gates.
	/// </summary>
	public static WindowActivityDungeonsGate Instance = null;

	/// <summary>
	/// Static, so ReturnToGates and the reply handler reuse the last id given to
	/// SetActivityDungeonsGate; until then it is 0.
	/// </summary>
	private static int currentFubenId;
	/// <summary>
	/// Handed to each gate's SetGateInfo and passed again when a reply redraws the gates.
	/// </summary>
	private static int _maxAttackTimes;

	public UILabel ChallengeTimes;
	public UILabel ActivityTime;
	public ActivityDungeonsChapterHelpButton HelpButton;
	public UIButton ButtonReturnMainWindow;

	/// <summary>
	/// 二级关卡界面panel
	/// </summary>
	public UIPanel LevelsPanel;

	/// <summary>
	/// Requests chapter "1" of the current dungeon; the node-100 reply then rebuilds the gates.
	/// </summary>
	public void ReturnToGates()
	{
		game_manager.setBackGround("backGround_08", 2);
		RequestGateInfo(currentFubenId.ToString(), "1");
    }

	/// <summary>
	/// Registers this window as Instance and clears the chapter window's static reference before
	/// wiring the return button.
	/// </summary>
	protected override void begin()
	{
		base.begin();
		Instance = this;
		if (WindowActivityDungeonsChapter.Instance != null)
		{
			WindowActivityDungeonsChapter.Instance = null;
		}
		InitWindow();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	/// <summary>
	/// 设置活动副本界面
	/// </summary>
	/// <param name="data">关卡数据</param>
	/// <param name="fubenId">副本索引值</param>
	public void SetActivityDungeonsGate(ActivityGateJsonDatas data, int fubenId, int maxAttackTimes)
	{
		// Stored before the steps below so that later reloads and click handlers use the same
		// values.
		currentFubenId = fubenId;
		_maxAttackTimes = maxAttackTimes;

		// 隐藏冗余窗口
		HideOtherWindow();

		SetAllLevelsInfor(data);

		SetActivityTimeSpan(data);

		SetHelpTips(data.helptips);
	}

	/// <summary>
	/// 隐藏冗余窗口
	/// </summary>
	void HideOtherWindow()
	{
		game_manager.setBackGround("backGround_08", 2);
		NGUI_manager.mainWindow.hideWindow();
		NGUI_manager.playerTitle.hideWindow();
		// fatherWindow can be null, for example when the window was opened without a parent.
		if (fatherWindow != null)
		{
			fatherWindow.DestroyWhenClose = true;
			fatherWindow.hideWindow();
		}
	}

	/// <summary>
	/// 设置活动时间段
	/// </summary>
	void SetActivityTimeSpan(ActivityGateJsonDatas data)
	{
		// 开始时间
		string stime = string.Empty;
		// Seconds times 10,000,000 gives DateTime ticks of 100 ns each, counted from 1 January of
		// year 1; a non-numeric st makes Convert.ToInt64 throw.
		DateTime dtstime = new DateTime(Convert.ToInt64(data.st)*10000000);
		stime += dtstime.Month.ToString() + PVZ_XML_manager.getLanguageByName("@ActiveDungeonsChapter_month");
		stime += dtstime.Day.ToString() + PVZ_XML_manager.getLanguageByName("@ActiveDungeonsChapter_day");
		// The parts are not zero-padded, so 9:05:03 prints as 9:5:3.
		stime += string.Format("{0}:{1}:{2}", dtstime.Hour, dtstime.Minute, dtstime.Second);

		// 结束时间
		string etime = string.Empty;
		DateTime dtetime = new DateTime(Convert.ToInt64(data.et) * 10000000);
		etime += dtetime.Month.ToString() + PVZ_XML_manager.getLanguageByName("@ActiveDungeonsChapter_month");
		etime += dtetime.Day.ToString() + PVZ_XML_manager.getLanguageByName("@ActiveDungeonsChapter_day");
		etime += string.Format("{0}:{1}:{2}", dtetime.Hour, dtetime.Minute, dtetime.Second);

		// Shows the month and day labels from the language table, then the time, for start and end
		// joined by a dash.
		this.ActivityTime.text = string.Format("{0}-{1}", stime, etime);
	}

	/// <summary>
	/// 返回到主面板
	/// </summary>
	void ReturnMainWindow()
	{
		// Restores the main window and title, then replays the dungeon button's click so the
		// overview data is requested again before this window hides.
		this.DestroyWhenClose = true;
		game_manager.setBackGround("backGround_01", 1);
		NGUI_manager.mainWindow.showWindow();
		NGUI_manager.playerTitle.showWindow();

		// Only active children are searched, so a hidden dungeon button is not found and no
		// request is made.
		PVZ_button_Dungeons dungeonBtn = NGUI_manager.mainWindow.GetComponentInChildren<PVZ_button_Dungeons>();
		if (dungeonBtn != null)
		{
			dungeonBtn.DoClickEvent();
		}
		this.hideWindow();
	}

	void SetHelpTips(string helpTips)
	{
		// Without a HelpButton, the tips are dropped.
		if (HelpButton != null)
		{
			HelpButton.SetActivityDungeonsChapterHelpButtonParentWindow(this, helpTips);
		}
	}

	/// <summary>
	/// 初始化界面（赋予窗口内的按钮功能）
	/// </summary>
	void InitWindow()
	{
		if (ButtonReturnMainWindow != null)
		{
			UIEventListener.Get(ButtonReturnMainWindow.gameObject).onClick = delegate(GameObject go)
			{
				this.ReturnMainWindow();
			};
		}
	}

	/// <summary>
	/// Fills the two counts, as strings, into the language template; the remaining slots are null.
	/// </summary>
	string getHintMessage(int numCount, int timesCount)
	{
		return PVZ_XML_manager.getLanguageByName("@ActiveDungeonsChapter_ChallengeTag",
			"" + numCount, "" + timesCount, null, null, null);
	}

	/// <summary>
	/// When root is null, the search falls back to the scene's UIRoot. It returns the first active
	/// child component whose GameObject name equals name, or null.
	/// </summary>
	T GetNGUIPart<T>(Transform root, string name) where T : Component
	{
		if (root == null)
		{
			UIRoot rootUI = FindObjectOfType(typeof(UIRoot)) as UIRoot;
			if (rootUI != null)
			{
				root = rootUI.transform;
			}
		}
		foreach (T button in root.GetComponentsInChildren<T>())
		{
			if (button.name == name)
			{
				return button;
			}
		}
		return null;
    }

	#region ------ 请求服务器数据 ------
	/// <summary>
	/// 请求游戏活动关卡割草界面信息
	/// </summary>
    public void RequestActivityDungeonGateInfo()
    {
        // The current dungeon's id is both the parameter and the net node id.
        string activityId = currentFubenId.ToString();
        // The dungeon id is both the only parameter and, parsed back to int, the net node id.
        string[] requestMethodParams = new string[] { activityId };
        RequestActivityInfor("active", "getCopyAllChapters", requestMethodParams, int.Parse(activityId), false);
    }

	/// <summary>
	/// 请求活动信息
	/// </summary>
	/// <param name="partName">模块名</param>
	/// <param name="requestMethodName">请求方法名</param>
	/// <param name="par">参与请求的参数数组</param>
	/// <param name="id">网络ID</param>
	/// <param name="isFullScreen">是否显示风火轮旋转状态</param>
	void RequestActivityInfor(string partName, string requestMethodName, string[] par, int id, bool isFullScreen)
	{
		// Skips null or empty entries, so { "3", "" } yields &par[]=3. Here par[] precedes &a=,
		// while RequestInfo puts it after.
		PVZ_networkManager.CleanNetNodeList();
		string parString = string.Empty;
		for (int i = 0; i < par.Length; i++)
		{
			if (!string.IsNullOrEmpty(par[i]))
			{
				parString += "&par[]=";
				parString += par[i];
			}
		}
		string path = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=" + partName + parString + "&a=" + requestMethodName + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, requestMethodName, id, path));

		// The loading flag is set before the batch starts, so it applies to this request.
		PVZ_networkManager.setFullScreentLoading(isFullScreen);

		PVZ_networkManager.beginNetNodeList();
	}
	#endregion

	#region------- 请求关卡数据 -------
	/// <summary>
    /// 通知服务器请求副本数据
    /// </summary>
    /// <param name="id"></param>
    /// <param name="cid"></param>
    void RequestGateInfo(string id, string cid)
    { // PVZ/Index.php/amf/api?m=active&a=getAllLevels&par[]=1fubenId&par[]=1章节id
        // id and cid become two par[] entries, so ReturnToGates with dungeon 3 sends
        // par[]=3&par[]=1.
        string[] requestMethodParams = new string[] { id, cid };
        // Node id 100 is the case that Event_NetMessage parses into gate data.
        RequestInfo("getAllLevels", 100, "getAllLevels", requestMethodParams, false);
    }
	#endregion

	#region --- 关卡信息的设置 ---
	/// <summary>
    /// 设置全部12章的信息
    /// </summary>
    /// <param name="data"> ActivityGateJsonDatas </param>
    public void SetAllLevelsInfor(ActivityGateJsonDatas data)
	{
		// Looks buttons up by the names ChapterButton1 to ChapterButton12; a missing button or
		// ActivityGateItem skips that slot.
		for (int chap_index = 0; chap_index < 12; chap_index++)
		{
			Transform chapterTransform = LevelsPanel.transform.FindChild("ChapterButton" + (chap_index + 1).ToString());
			if (chapterTransform != null)
			{
				ActivityGateItem chapItem = chapterTransform.GetComponent<ActivityGateItem>();
				if (chapItem != null)
				{
					chapItem.setFatherWindow(this);
					ActivityGateJsonData chapInfor = null;
					// Slots beyond data.le get null info and no new click handler. For example, 5
					// entries send null for slots 6 to 12.
					if (chap_index > data.le.Count-1)
					{
						chapInfor = null;
					}
					else
					{
						chapInfor = data.le[chap_index];
						// chapInfor is declared inside the loop, so each handler keeps its own
						// slot's data.
						UIEventListener.Get(chapItem.gameObject).onClick = delegate(GameObject go)
						{
							// An lcc of "-1" skips the count check, and any other value at or
							// below 0 shows the out-of-tries banner. So "0" blocks, while "-1" and
							// "2" open plant choose; a non-numeric lcc makes Convert.ToInt32
							// throw.
							if (chapInfor.lcc != "-1" && Convert.ToInt32(chapInfor.lcc) <= 0)
							{
								game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@ActiveDungeonsChapter_OutOffChallengeTimes"));
							}
							else
							{
								PVZ_windowPlantChoose plantChooseWindow =
		NGUI_manager.openWindow("PVZ_plantChoose", null).GetComponent<PVZ_windowPlantChoose>();
								plantChooseWindow.inActivityDungeon = true;
								PVZ_Cave_info soldierInfo = new PVZ_Cave_info();
								if (chapInfor.monsters != null)
								{
									foreach (ActivityChapterMonsterData monsterItem in chapInfor.monsters)
									{
										// Starts from the organism looked up by pi, then
										// overwrites its stats with the gate's values; hp sets
										// both the current and the max value.
										PVZ_organisms_info monsterInfo = PVZ_organisms_manager.getOrgInfoByID((int)PVZ_XML_manager.GetValue(monsterItem.pi));
										monsterInfo.Set_id((int)PVZ_XML_manager.GetValue(monsterItem.id));
										monsterInfo.Set_Hp(PVZ_XML_manager.GetValue_Decimal(monsterItem.hp));
										monsterInfo.Set_Grade((int)PVZ_XML_manager.GetValue(monsterItem.gd));
										monsterInfo.Set_Speed(PVZ_XML_manager.GetValue_Decimal(monsterItem.sp));
										monsterInfo.Set_Attack(PVZ_XML_manager.GetValue_Decimal(monsterItem.ak));
										monsterInfo.Set_Precision(PVZ_XML_manager.GetValue_Decimal(monsterItem.ps));
										monsterInfo.Set_quality_name(monsterItem.quality_name);
										monsterInfo.Set_Miss(PVZ_XML_manager.GetValue_Decimal(monsterItem.mi));
										monsterInfo.Set_Hp_max(PVZ_XML_manager.GetValue_Decimal(monsterItem.hp));
										monsterInfo.Set_Attribute_name(monsterInfo.Get_attribute());
										soldierInfo.AddOrg(monsterInfo);
									}
								}

								// 通关工具奖励
								if (chapInfor.reward_tools != null)
								{
									foreach (string tool_id in chapInfor.reward_tools)
									{
										PVZ_Tool_info toolInfo = new PVZ_Tool_info();
										toolInfo.Set_id((int)PVZ_XML_manager.GetValue(tool_id));
										soldierInfo.AddAwardTool(toolInfo);
									}
								}
								
								// The window is filled first, then the dungeon and gate ids are
								// recorded statically on PVZ_windowPlantChoose next to
								// inActivityDungeon.
								plantChooseWindow.initUI(soldierInfo);

								PVZ_windowPlantChoose.CurrentAcitivityDungeonId = currentFubenId.ToString();
								PVZ_windowPlantChoose.CurrentAcitivityDungeonGateId = chapInfor.id;
							}
						};
					}
					// Runs for every found slot, including the empty ones that get null.
					chapItem.SetGateInfo(chapInfor, _maxAttackTimes);
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// 网络接收后的处理
	/// </summary>
	/// <param name="netNode">接收到的网络消息</param>
	/// <param name="state">网络连接状态</param>
	public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
	{
		base.Event_NetMessage(netNode, state);
		// Replies that fail checkReturnData stop here, after the base class has handled them.
		if (!checkReturnData(netNode))
		{
			return;
		}

			switch (netNode.ID)
			{
			case 100:
				try
				{
					ActivityGateJsonDatas data = JsonMapper.ToObject<ActivityGateJsonDatas>(netNode.netNode.text);

					if (Instance != null)
					{
						// The reply is for the requested dungeon, so currentFubenId is kept.
						Instance.SetActivityDungeonsGate(data, currentFubenId, _maxAttackTimes);
					}
					// With failFromPlace 9, failChoose 1 selects tab1, and 2 or 3 select tab2; any
					// other positive value opens the compound window without setting a tab.
					if (PVZ_battlemanager.failChoose>0 && PVZ_battlemanager.failFromPlace ==9)
					{
						PVZ_windowCommpound commpoundwindow = NGUI_manager.openWindow("PVZ_windowCompound", null).GetComponent<PVZ_windowCommpound>();
						if (PVZ_battlemanager.failChoose == 1)
						{
							commpoundwindow.activetab = "tab1";
						}
						if (PVZ_battlemanager.failChoose == 2)
						{
							commpoundwindow.activetab = "tab2";
						}
						if (PVZ_battlemanager.failChoose == 3)
						{
							commpoundwindow.activetab = "tab2";
						}
					}

				}
				catch (Exception excp)
				{
					// Parse and render errors are only logged, so the gates keep their previous
					// contents.
					Debug.LogError(excp.Message);
				}
				break;
			default:
				break;
			}
	}

	/// <summary>
	/// Always uses m=active with par[] after &amp;a=, and skips null or empty parameters. It sets
	/// the loading flag and creates the node before clearing the list, then queues and starts that
	/// single node.
	/// </summary>
	void RequestInfo(string requestApi, int nodeId, string nodeDescribe, string[] parameters, bool isFullScreen)
	{
		string parameter = string.Empty;
		if (parameters != null)
		{
			for (int i = 0; i < parameters.Length; i++)
			{
				if (!string.IsNullOrEmpty(parameters[i]))
				{
					parameter += "&par[]=";
					parameter += parameters[i];
				}
			}
		}

		string path = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=active&a=" + requestApi
			+ parameter + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		PVZ_netNode_ctrl node = PVZ_networkManager.createNetNode(this, nodeDescribe, nodeId, path);

		PVZ_networkManager.setFullScreentLoading(isFullScreen);

		PVZ_networkManager.CleanNetNodeList();
		PVZ_networkManager.addNetNodeToList(node);
		PVZ_networkManager.beginNetNodeList();
	}
}

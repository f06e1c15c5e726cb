/*
 * Shows the activity dungeon's chapter list, opens a chapter's level list, and sells extra
 * challenge attempts, all driven by server replies. SetActivityDungeonsChapter fills the list from
 * chapter data. Clicking an unlocked chapter sends getAllLevels, and the reply under ID 201 in
 * Event_NetMessage hides the list and hands the levels to the LevelsPanel manager. The return
 * button asks for getCopyAllChapters under ID 1, whose reply rebuilds the list, while the purchase
 * dialogs send addCount under ID 200, whose reply is added to the remaining-attempts count. The
 * chosen dungeon, chapter, remaining attempts and levels manager are static, so they outlive any
 * one window instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class WindowActivityDungeonsChapter : NGUI_windowBase
{
    [HideInInspector]
    public float CurrentBossSize = 1f;

    [HideInInspector]
    public string CurrentBossIconIdBattle;
    public UILabel ChallengeTimes;
    public UILabel ActivityTime;
    public ActivityDungeonsChapterHelpButton HelpButton;
    public ActivityDungeonsChapterItem ChapterItem;
    public Transform containPanel;
    public UIButton AddAttackTime;
    public UIButton ButtonBuyAttackTime;
    public UIButton ButtonReturnMainWindow;
    public UIButton ButtonReturnChapterChooseWindow;
    public UIPanel LevelsPanel;
    /// <summary>
    /// Upper limit the purchase dialog's counter can reach, parsed from add_max_count. It stays 0
    /// if that text isn't an integer, and then the buy buttons show the max-reached banner instead
    /// of a dialog.
    /// </summary>
    private int maxChallengeTimes;
    /// <summary>
    /// Price of one attempt, parsed from buyChallagePrice and multiplied by the chosen count in the
    /// money hint.
    /// </summary>
    private int buyChallengePrice;
    /// <summary>
    /// Set in SetChapterInfo before any item is made. When it is false, each new item's drag
    /// component is disabled.
    /// </summary>
    private bool isNeedScroll = false;
    /// <summary>
    /// True while the chapter list is shown and false after a levels reply (ID 201). It decides
    /// whether the return-to-chapters button is visible and whether that button does anything.
    /// </summary>
    private bool isInChapter = true;
    /// <summary>
    /// These statics survive the window being destroyed and are shared by every instance.
    /// currentChapterId is kept so ReturnToLevels can request the same chapter again.
    /// </summary>
    private static string currentChapterId;
    private static int currentFubenId;
    /// <summary>
    /// Remaining attempts. Set from the chapter data, raised by addCount replies and lowered by
    /// FinishChallenge, which stops at 0.
    /// </summary>
    private static int currentLeftAattackTimes = 0;
    public static bool IsBossFight = false;
    /// <summary>
    /// Taken from LevelsPanel when levels arrive and emptied by ReturnToLevels before it requests
    /// the levels again.
    /// </summary>
    private static ActivityDungeonsLevelsManager levelsManager;
    

    /// <summary>
    /// Entry point for chapter data. Resets to the list view, stores the dungeon id, hides the main
    /// UI and the parent window, then rebuilds the chapter items and labels.
    /// </summary>
    public void SetActivityDungeonsChapter(ActivityChapterJsonData data, int fubenId)
	{
        isInChapter = true;
        ShowChapterWindow(true);
        LevelsPanel.gameObject.SetActive(false);

        // isInChapter was just set to true, so this branch hides the return-to-chapters button
        // while the list is shown.
        if (isInChapter)
        {
            this.ButtonReturnChapterChooseWindow.gameObject.SetActive(false);
        }
        else
        {
            this.ButtonReturnChapterChooseWindow.gameObject.SetActive(true);
        }

        currentFubenId = fubenId;
        HideOtherWindow();
        // Items from an earlier call are removed before the new ones are made.
        ClearAllChapterChild();
        // A failed parse leaves 0 in the out field.
        Int32.TryParse(data.add_max_count, out maxChallengeTimes);
        Int32.TryParse(data.buyChallagePrice, out buyChallengePrice);
        SetActivityTimeSpan(data);
        currentLeftAattackTimes = Convert.ToInt32(data.count);
        SetChapterInfo(data.chapters);
        SetLeftChallengeTimes(currentLeftAattackTimes);
        SetHelpTips(data.helptips);
    }
    
    /// <summary>
    /// Unity's Destroy only takes effect at the end of the frame, so the children stay in place
    /// while the loop indexes them, and every one is reached.
    /// </summary>
    void ClearAllChapterChild()
    {
        if (containPanel != null)
        {
            for (int i = 0; i < containPanel.childCount; i++)
            {
                Transform childTransform = containPanel.GetChild(i);
                if (childTransform != null)
                {
                    Destroy(childTransform.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Switches to the dungeon background and hides the main window, the title bar and the parent
    /// window. The parent is flagged to be destroyed when it closes.
    /// </summary>
    void HideOtherWindow()
    {
        game_manager.setBackGround("backGround_08", 2);
        NGUI_manager.mainWindow.hideWindow();
        NGUI_manager.playerTitle.hideWindow();
        if (fatherWindow != null)
        {
            fatherWindow.DestroyWhenClose = true;
            fatherWindow.hideWindow();
        }
    }

    void ShowChapterWindow(bool isVisiable)
    {
        if (containPanel != null)
        {
            containPanel.parent.gameObject.SetActive(isVisiable);
        }
    }

    /// <summary>
    /// 返回关卡列表界面
    /// </summary>
    public void ReturnToLevels()
    {
        // Empties the current level items and hides the chapter list, then asks again for the
        // levels of the stored chapter. The ID 201 reply rebuilds them.
        game_manager.setBackGround("backGround_08", 2);
        if (levelsManager != null)
        {
            levelsManager.ClearAllChild();
        }
        ShowChapterWindow(false);
        RequestGetAllLevels(currentFubenId, currentChapterId, false);
    }

    /// <summary>
    /// Builds the activity span as "month day h:m:s-month day h:m:s". st and et are read as whole
    /// seconds, and multiplying by 10,000,000 turns them into DateTime ticks of 100 ns. Fields are
    /// not padded, so 9 h 5 min 3 s prints as 9:5:3.
    /// </summary>
    void SetActivityTimeSpan(ActivityChapterJsonData data)
    {
        DateTime beginTime = new DateTime(Convert.ToInt64(data.time.st) * 10000000);
        string beginTimeString = beginTime.Month.ToString() + PVZ_XML_manager.getLanguageByName("@ActiveDungeonsChapter_month");
        beginTimeString += beginTime.Day.ToString() + PVZ_XML_manager.getLanguageByName("@ActiveDungeonsChapter_day");
        beginTimeString += string.Format("{0}:{1}:{2}", beginTime.Hour, beginTime.Minute, beginTime.Second);
        DateTime overTime = new DateTime(Convert.ToInt64(data.time.et) * 10000000);
        string overTimeString = overTime.Month.ToString() + PVZ_XML_manager.getLanguageByName("@ActiveDungeonsChapter_month");
        overTimeString += overTime.Day.ToString() + PVZ_XML_manager.getLanguageByName("@ActiveDungeonsChapter_day");
        overTimeString += string.Format("{0}:{1}:{2}", overTime.Hour, overTime.Minute, overTime.Second);
        this.ActivityTime.text = string.Format("{0}-{1}", beginTimeString, overTimeString);
    }
    
    /// <summary>
    /// 返回章节选择窗口
    /// </summary>
    void ReturnChapterChooseWindow()
    {
        if (!isInChapter)
        {
            // Only acts once a chapter's levels are shown. The reply comes back to this window
            // under ID 1.
            RequestGetAllChaptersInfo("1");
        }
    }

    /// <summary>
    /// 返回主窗口
    /// </summary>
    void ReturnMainWindow()
    {
        // Flags this window for destruction on hide and restores the main background and UI. It
        // then clicks the main window's dungeon button so the dungeon menu opens again.
        DestroyWhenClose = true;
        game_manager.setBackGround("backGround_01", 1);
        NGUI_manager.mainWindow.showWindow();
        NGUI_manager.playerTitle.showWindow();
        PVZ_button_Dungeons dungeon = NGUI_manager.mainWindow.GetComponentInChildren<PVZ_button_Dungeons>();
        if (dungeon != null)
        {
            dungeon.DoClickEvent();
        }
        hideWindow();
    }
    
    /// <summary>
    /// 设置提示信息
    /// </summary>
    /// <param name="helpTips"></param>
    void SetHelpTips(string helpTips)
    {
        if (HelpButton != null)
        {
            HelpButton.SetActivityDungeonsChapterHelpButtonParentWindow(this, helpTips);
        }
    }

    /// <summary>
    /// 设置剩余挑战次数
    /// </summary>
    /// <param name="leftTimes"></param>
    void SetLeftChallengeTimes(int leftTimes)
    {
        if (ChallengeTimes != null)
        {
            ChallengeTimes.text = leftTimes.ToString();
        }
    }

    /// <summary>
    /// Clones the ChapterItem template into containPanel and names it "chapter" plus the id. The
    /// level label turns red when the player's grade is below min_grade.
    /// </summary>
    private void InstantiateChapterItem(ActivityChapterInfo info)
    {
        GameObject go = Instantiate(ChapterItem.gameObject) as GameObject;
        if (go != null)
        {
            go.SetActive(true);
            go.transform.parent = containPanel;
            go.transform.localScale = Vector3.one;
            go.name = "chapter" + info.id;
            // With four or fewer chapters the grid must not drag, so each item's drag component is
            // switched off.
            if (!isNeedScroll)
            {
                UIDragPanelContents content = go.GetComponent<UIDragPanelContents>();
                if (content != null)
                {
                    content.enabled = false;
                }
            }
            ActivityDungeonsChapterItem item = go.GetComponent<ActivityDungeonsChapterItem>();
            item.setFatherWindow(this);
            item.SetChapterInfo(info.img_id, info.name, info.min_grade);
            int minGrade = 0;
            if (Int32.TryParse(info.min_grade, out minGrade))
            {
                if (game_manager.Player.grade < minGrade)
                {
                    item.Level.text = "[ff0000]" +  item.Level.text + "[-]";
                }
            }
            // The grade is checked again at click time against the player's current grade. If
            // min_grade isn't an integer, a click does nothing: it sends no request and shows no
            // banner.
            UIEventListener.Get(go).onClick = delegate (GameObject tmp)
            {
                if (Int32.TryParse(info.min_grade, out minGrade))
                {
                    if (game_manager.Player.grade >= minGrade)
                    {
                        // Stored so ReturnToLevels can ask for this chapter again.
                        currentChapterId = info.id;
                        RequestGetAllLevels(currentFubenId, info.id, false);
                    }
                    else
                    {
                        game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@ActiveDungeonsChapter_LevelNotEnough"));
                    }
                }
            };
        }
    }

    /// <summary>
    /// 设置章节信息
    /// </summary>
    /// <param name="chapterData"></param>
    private void SetChapterInfo(List<ActivityChapterInfo> chapterData)
    {
        // For example, 5 chapters give isNeedScroll true and 4 give false. It must be set before
        // any item is made, because InstantiateChapterItem reads it.
        isNeedScroll = false;
        if (chapterData.Count > 4)
        {
            isNeedScroll = true;
        }
        foreach (ActivityChapterInfo chapter in chapterData)
        {
            if (ChapterItem != null && containPanel != null)
            {
                InstantiateChapterItem(chapter);
            }
        }
        // Tells the UIGrid to lay out the new items on its next update.
        this.containPanel.GetComponent<UIGrid>().repositionNow = true;
    }


    /// <summary>
    /// Set by begin to the window that ran it most recently. begin also clears the gate window's
    /// Instance.
    /// </summary>
    public static WindowActivityDungeonsChapter Instance = null;

    protected override void begin() 
	{
        base.begin();
        Instance = this;
        if (WindowActivityDungeonsGate.Instance != null)
        {
            WindowActivityDungeonsGate.Instance = null;
        }
        
        InitWindow();
	}

    /// <summary>
    /// 窗口初始化
    /// </summary>
    void InitWindow()
    {
        // Uses the same visibility rule as SetActivityDungeonsChapter. LevelsPanel starts hidden
        // so the chapter list is the first view.
        if (isInChapter)
        {
            this.ButtonReturnChapterChooseWindow.gameObject.SetActive(false);
        }
        else
        {
            this.ButtonReturnChapterChooseWindow.gameObject.SetActive(true);
        }
        if (LevelsPanel != null)
        {
            LevelsPanel.gameObject.SetActive(false);
        }
        ShowChapterWindow(true);
        if (AddAttackTime != null)
        {
            // Both the plus button and the buy button open the money purchase dialog.
            UIEventListener.Get(AddAttackTime.gameObject).onClick = delegate(GameObject go)
            {
                ShowAddChallengeTimesMessage();
            };
        }
        if (ButtonBuyAttackTime != null)
        {
            UIEventListener.Get(ButtonBuyAttackTime.gameObject).onClick = delegate(GameObject go)
            {
                ShowAddChallengeTimesMessage();
            };
        }
        if (ButtonReturnChapterChooseWindow != null)
        {
            UIEventListener.Get(ButtonReturnChapterChooseWindow.gameObject).onClick = delegate(GameObject go)
            {
                // The button is hidden right after the request, but the chapter list only
                // reappears when the ID 1 reply arrives.
                ReturnChapterChooseWindow();
                this.ButtonReturnChapterChooseWindow.gameObject.SetActive(false);
            };
        }
        if (ButtonReturnMainWindow != null)
        {
            UIEventListener.Get(ButtonReturnMainWindow.gameObject).onClick = delegate(GameObject go)
            {
                ReturnMainWindow();
            };
        }
        // Shows the static count kept from an earlier instance. At 0 the label keeps whatever text
        // it already had.
        if (currentLeftAattackTimes > 0)
        {
            SetLeftChallengeTimes(currentLeftAattackTimes);
        }
    }

    /// <summary>
    /// Picks the book or money text key and fills its two slots with numCount (the cost) and
    /// timesCount (the attempts gained). For example, buying 3 attempts with money at price 20
    /// passes 60 and 3.
    /// </summary>
    public string getHintMessage(int numCount, int timesCount, bool isMoney)
    {
        string needItemDescribe = "@ActiveDungeonsChapter_ChallengeBookTag";
        if (isMoney)
        {
            needItemDescribe = "@ActiveDungeonsChapter_ChallengeTag";
        }
        return PVZ_XML_manager.getLanguageByName(needItemDescribe, numCount.ToString(), timesCount.ToString(), null, null, null);
    }

    /// <summary>
    /// Finds a descendant component of type T whose GameObject has the given name, using the UIRoot
    /// when root is null. GetComponentsInChildren includes root itself and, by default, only active
    /// objects. The first match wins, and null means none was found.
    /// </summary>
    T GetNGUIPart<T>(Transform root, string name) where T : Component
    {
        if (root == null)
        {
            UIRoot uiRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;
            if (uiRoot != null)
            {
                root = uiRoot.transform;
            }
        }

        foreach (T t in root.GetComponentsInChildren<T>())
        {
            if (t.name == name)
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// 获取挑战次数书的信息
    /// </summary>
    /// <returns></returns>
    PVZ_Tool_info GetChallengeBookInfo()
    {
        return pvz_wareHouseManager.getToolByIDfromToolWareHouseList(612);//CHALLENGE_TIMES_BOOK
    }

    /// <summary>
    /// 显示兑换次数道具界面
    /// </summary>
    void ShowExchangeChallengeBook()
    {
        // The selectable count is the number of books owned, capped at maxChallengeTimes; for
        // example, 7 books with a max of 5 allow 5. With no books it falls back to the money
        // dialog.
        PVZ_Tool_info challengeBook = GetChallengeBookInfo();
        int bookNum = 0;
        if (challengeBook != null)
        {
            bookNum = challengeBook.Get_amount();
        }

        if (bookNum > maxChallengeTimes)
        {
            bookNum = maxChallengeTimes;
        }

        if (bookNum > 0)
		{
            Debug.LogError("bookNum::::" + bookNum);
            PVZ_Window_msgItemOption msgWin = NGUI_manager.openWindow("PVZ_Window_msgItemOption", fatherWindow).GetComponent<PVZ_Window_msgItemOption>();
            if (msgWin != null)
            {
                msgWin.SetFatherWindow(this);
                msgWin.initPanle(getHintMessage(1, 1, false), null, bookNum, 1, 1, Resources.Load("PVZ/texture/tool_ico/419") as Texture2D, "ActivityDungeonsChapterBook");
                msgWin.text_var_name = "NotEnoughChallengeTimesForActivityDungeonsChapter";

                // Button_sure is looked up inside the dialog, and its click is replaced so that
                // confirming sends addCount for the count chosen in the dialog.
                UIButton exchangeButton = GetNGUIPart<UIButton>(msgWin.transform, "Button_sure");
                if (exchangeButton != null)
                {
                    UIEventListener.Get(exchangeButton.gameObject).onClick = delegate(GameObject go)
                    {
                        RequestAddChallengTimesCount(currentFubenId, msgWin.countNow);
                    };
                }
                if (msgWin.Add_count != null && msgWin.messageboxlabel != null)
                {
                    // The plus and minus buttons rewrite the message with the current count after
                    // each change.
                    UIEventListener.Get(msgWin.Add_count.gameObject).onClick = delegate(GameObject go)
                    {
                        msgWin.messageboxlabel.text = GetBuyChallgeInfoByBook(msgWin.countNow);
                    };
                }
                if (msgWin.reduction_count != null && msgWin.messageboxlabel != null)
                {
                    UIEventListener.Get(msgWin.reduction_count.gameObject).onClick = delegate(GameObject go)
                    {
                        msgWin.messageboxlabel.text = GetBuyChallgeInfoByBook(msgWin.countNow);
                    };
                }
            }
        }
        else
        {
            ShowAddChallengeTimesMessage();
        }
    }

    /// <summary>
    /// 显示增加挑战次数提示信息
    /// </summary>
    void ShowAddChallengeTimesMessage()
    {
        Debug.LogError("maxChallengeTimes::::" + maxChallengeTimes);
        // A max of 0, whether it comes from the data or a failed parse, ends here with a banner
        // instead of a dialog.
        if (maxChallengeTimes <= 0)
        {
            game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@ActiveDungeonsChapter_ReachMaxValue"));
        }
        else
        {
            PVZ_Window_msgItemOption msgWin = NGUI_manager.openWindow("PVZ_Window_msgItemOption", fatherWindow).GetComponent<PVZ_Window_msgItemOption>();
            if (msgWin != null)
            {
                msgWin.SetFatherWindow(this);
                // The dialog starts at one attempt priced at buyChallengePrice, and its counter
                // can go up to maxChallengeTimes.
                msgWin.initPanle(getHintMessage(1 * buyChallengePrice, 1, true), null, maxChallengeTimes, 1, 1, Resources.Load("PVZ/texture/org_ico/128") as Texture2D, "ActivityDungeonsChapterMoney");
                msgWin.text_var_name = "NotEnoughChallengeTimesForActivityDungeonsChapter";

                UIButton exchangeButton = GetNGUIPart<UIButton>(msgWin.transform, "Button_sure");
                if (exchangeButton != null)
                {
                    UIEventListener.Get(exchangeButton.gameObject).onClick = delegate(GameObject go)
                    {
                        // The addCount reply, under ID 200, raises the remaining attempts.
                        RequestAddChallengTimesCount(currentFubenId, msgWin.countNow);
                    };
                }
                if (msgWin.Add_count != null && msgWin.messageboxlabel != null)
                {
                    UIEventListener.Get(msgWin.Add_count.gameObject).onClick = delegate(GameObject go)
                    {
                        msgWin.messageboxlabel.text = GetBuyChallgeInfoByMoney(msgWin.countNow);
                    };
                }
                if (msgWin.reduction_count != null && msgWin.messageboxlabel != null)
                {
                    UIEventListener.Get(msgWin.reduction_count.gameObject).onClick = delegate(GameObject go)
                    {
                        msgWin.messageboxlabel.text = GetBuyChallgeInfoByMoney(msgWin.countNow);
                    };
                }
            }
        }
    }

    public string GetBuyChallgeInfoByBook(int countNow)
    {
        return getHintMessage(countNow, countNow, false);
    }

    public string GetBuyChallgeInfoByMoney(int countNow)
    {
        return getHintMessage(countNow * buyChallengePrice, countNow, true);
    }

    void RequestGetAllChaptersInfo(string id)
    {
        // The id serves both as the first request parameter and, through int.Parse, as the reply's
        // node ID, so it must be numeric.
        string[] pars = new string[1];
        pars[0] = id;
        RequestActivityInfor("active", "getCopyAllChapters", pars, int.Parse(id), false);
    }

    void RequestActivityInfor(string partName, string requestMethodName, string[] par, int id, bool isFullScreen)
    {
        PVZ_networkManager.CleanNetNodeList();
        // Builds the api URL with m set to partName, one par[] pair for each non-empty parameter,
        // then the method and the cookie. Empty parameters are skipped, not sent as blanks. The
        // node list is cleaned before the node is added and started.
        string parameters = string.Empty;
        for (int i = 0; i < par.Length; i++)
        {
            if (!string.IsNullOrEmpty(par[i]))
            {
                parameters += "&par[]=";
                parameters += par[i];
            }
        }
        string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=" + partName + parameters + "&a=" + requestMethodName + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
        // The reply comes back to this window's Event_NetMessage under the given id, as replies
        // from RequestInfo do under IDs 200 and 201.
        PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, requestMethodName, id, url));
        PVZ_networkManager.setFullScreentLoading(isFullScreen);
        PVZ_networkManager.beginNetNodeList();
    }

    void RequestGetAllLevels(int id, string cid, bool isFullScreen)
    {
        // Sends getAllLevels with the dungeon id and the chapter id.
        RequestInfo("getAllLevels", 201, "GetAllLevels", new string[] { id.ToString(), cid }, isFullScreen);
    }

    void RequestAddChallengTimesCount(int id, int challengeTimes)
    {
        // Sends addCount with the dungeon id and the chosen count. The reply is the number of
        // attempts to add.
        RequestInfo("addCount", 200, "addCount", new string[] { id.ToString(), challengeTimes.ToString() }, false);
    }

    /// <summary>
    /// Turns a levels reply into the levels view. Each pair of adjacent double quotes in the text,
    /// such as an empty JSON string, becomes null before LitJson maps it. Exceptions are caught and
    /// logged.
    /// </summary>
    public void SetAllLevelsInfor(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return;
        }
        try
        {
            // When called from the ID 201 reply, isInChapter is already false here, so the
            // return-to-chapters button appears.
            if (isInChapter)
            {
                this.ButtonReturnChapterChooseWindow.gameObject.SetActive(false);
            }
            else
            {
                this.ButtonReturnChapterChooseWindow.gameObject.SetActive(true);
            }
            ActivityChapterLevelsJsonDatas datas = JsonMapper.ToObject<ActivityChapterLevelsJsonDatas>(str.Replace("\"\"", "null"));
            if (datas != null)
            {
                ShowChapterWindow(false);
                LevelsPanel.gameObject.SetActive(true);
                LevelsPanel.transform.localPosition = Vector3.zero;
                // Kept in the static field so ReturnToLevels can empty it later.
                levelsManager = LevelsPanel.GetComponent<ActivityDungeonsLevelsManager>();
                if (levelsManager != null)
                {
                    levelsManager.SetFatherWindow(this);
                    levelsManager.ClearAllChild();
                    levelsManager.AddLevelsItems(datas, currentFubenId);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    /// <summary>
    /// Rebuilds the chapter list from a getCopyAllChapters reply, always passing dungeon id 1.
    /// </summary>
    private void OpenActivityChapterWindow(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return;
        }
        try
        {
            ActivityChapterJsonData datas = JsonMapper.ToObject<ActivityChapterJsonData>(str);
            SetActivityDungeonsChapter(datas, 1);
        }
        catch (Exception ex)
        {
            pvz_monobase.print(ex.Message);
        }
    }

    public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
    {
        base.Event_NetMessage(netNode, state);
        // Replies go no further unless checkReturnData accepts them. The switch then routes by
        // node ID: 1 rebuilds chapters, 200 adds bought attempts and 201 shows levels.
        if (!checkReturnData(netNode))
        {
            return;
        }
        switch (netNode.ID)
        {
            case 1:
                OpenActivityChapterWindow(netNode.netNode.text);
                break;
            case 200:
                if (string.IsNullOrEmpty(netNode.netNode.text))
                {
                    return;
                }
                // The reply text is an increment, not a new total: 3 attempts left plus a reply of
                // 2 shows 5.
                currentLeftAattackTimes += Convert.ToInt32(netNode.netNode.text);
                SetLeftChallengeTimes(currentLeftAattackTimes);
                break;
            case 201:
                // Cleared before SetAllLevelsInfor reads it, so the levels view gets the
                // return-to-chapters button.
                this.isInChapter = false;
                SetAllLevelsInfor(netNode.netNode.text);
                // When these battle-manager values are set, the compound window opens as well.
                // failChoose 1 selects tab1, and 2 or 3 select tab2.
                if (PVZ_battlemanager.failChoose > 0 && PVZ_battlemanager.failFromPlace == 9)
                {
                    PVZ_windowCommpound compoundWindow = NGUI_manager.openWindow("PVZ_windowCompound", null).GetComponent<PVZ_windowCommpound>();
                    if (PVZ_battlemanager.failChoose == 1) compoundWindow.activetab = "tab1";
                    if (PVZ_battlemanager.failChoose == 2) compoundWindow.activetab = "tab2";
                    if (PVZ_battlemanager.failChoose == 3) compoundWindow.activetab = "tab2";
                }
                break;
        }
    }

    /// <summary>
    /// 挑战关卡数目减一
    /// </summary>
    public void FinishChallenge()
    {
        // Stops at 0 so extra calls can't make the count negative. The label is refreshed either
        // way.
        if (currentLeftAattackTimes > 0)
        {
            currentLeftAattackTimes--;
        }
        SetLeftChallengeTimes(currentLeftAattackTimes);
    }

    /// <summary>
    /// Works like RequestActivityInfor, but m is fixed to active and a null parameter array is
    /// allowed. nodeDescribe names the node, while nodeId routes the reply in Event_NetMessage.
    /// </summary>
    private void RequestInfo(string requestApi, int nodeId, string nodeDescribe, string[] parameters, bool isFullScreen) 
	{
        
        string parameterString = string.Empty;
        if (parameters != null)
        {
            for (int i = 0; i < parameters.Length; i++)
            {
                if (!string.IsNullOrEmpty(parameters[i]))
                {
                    parameterString += "&par[]=";
                    parameterString += parameters[i];
                }
            }
        }
        string requestUrl = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=active&a=" + requestApi + parameterString + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
        PVZ_netNode_ctrl node = PVZ_networkManager.createNetNode(this, nodeDescribe, nodeId, requestUrl);
        PVZ_networkManager.setFullScreentLoading(isFullScreen);
        PVZ_networkManager.CleanNetNodeList();
        PVZ_networkManager.addNetNodeToList(node);
        PVZ_networkManager.beginNetNodeList();
	}
}

/*
 * Shows every cross-server guess group on one tab and the groups the player has already bet on on
 * another. Init rebuilds both lists from an AllGuessInfo and reopens the tab remembered in the
 * static type. It also derives the static canGuess flag from a "used/limit" string.
 * Event_NetMessage routes replies: a refresh re-runs Init, the rank reply opens the rank window,
 * the award reply opens the award window and the group reply opens the guess window.
 */
using System.Collections.Generic;
using UnityEngine;

public class CrossServerWindowGuessReward : NGUI_windowBase
{

    public AllGuessInfo allGuessInfo;
    public UISprite ButtonAll;
    public UISprite ButtonGuessed;
    /// <summary>
    /// Static, so the result of the last Init stays visible to other code after this window closes.
    /// </summary>
    public static bool canGuess = true;
    public UILabel myGuess;

    public GameObject contentAll;
    public GameObject contentGuessed;

    /// <summary>
    /// Static tab choice, 0 for all groups and 1 for guessed groups, so a reopened window returns
    /// to the last tab.
    /// </summary>
    public static int type = 0;

    public void Init(AllGuessInfo allGuessInfo)
    {
        // Both tabs are deactivated first. ShowAll and ShowGuessed return early when their tab is
        // already active, so without this the tab visuals would not be set again.
        contentAll.gameObject.SetActive(false);
        contentGuessed.gameObject.SetActive(false);

        this.allGuessInfo = allGuessInfo;
        myGuess.text = allGuessInfo.myGuess;
        RefreshPanel();

        if (type == 0)
        {
            ShowAll();
        }
        else
        {
            ShowGuessed();
        }

        // For example, "3/3" gives equal parts and turns canGuess off, while "1/3" turns it on. A
        // string without exactly one '/' leaves canGuess unchanged.
        string[] usedAndLimit = allGuessInfo.myGuess.Split('/');
        if (usedAndLimit.Length == 2)
        {
            if (usedAndLimit[0] == usedAndLimit[1])
            {
                canGuess = false;
            }
            else
            {
                canGuess = true;
            }
        }
    }

    /// <summary>
    /// 按钮点击事件
    /// </summary>
    /// <param name="gameObjName">Game object name.</param>
    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);

        if (gameObjName == "ButtonAll")
        {
            ShowAll();
        }
        else if (gameObjName == "ButtonGuessed")
        {
            ShowGuessed();
        }
        else if (gameObjName == "ButtonGuessRank")
        {
            string tmpURL = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=serverbattle&a=guessTop" + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
            PVZ_networkManager.CleanNetNodeList();
            PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, "guessTop", 12207, tmpURL));
            PVZ_networkManager.setFullScreentLoading(false);
            PVZ_networkManager.beginNetNodeList();
        }
    }

    //对外界提供的刷新窗口的接口
    public static void SendRefreshRequest()
    {
        // This method is static, so it runs without an instance and creates a node with no father.
        // Clearing the queue drops any request still waiting in it.
        string TmpURL = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=serverbattle&a=allGuess" + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
        PVZ_networkManager.setFullScreentLoading(false);
        PVZ_networkManager.CleanNetNodeList();
        PVZ_netNode_ctrl tmpNetNode = PVZ_networkManager.createNetNode(null, "RefreshAllGuess", 12101, TmpURL);
        PVZ_networkManager.addNetNodeToList(tmpNetNode);
        PVZ_networkManager.beginNetNodeList();
    }

    private void ShowAll()
    {
        if (contentAll.gameObject.activeSelf)
        {
            return;
        }

        type = 0;

        // The sprite names swap to mark the selected tab button.
        ButtonAll.spriteName = "014";
        ButtonGuessed.spriteName = "015";
        contentGuessed.gameObject.SetActive(false);
        contentAll.gameObject.SetActive(true);
    }
    private void ShowGuessed()
    {
        if (contentGuessed.gameObject.activeSelf)
        {
            return;
        }

        type = 1;

        ButtonGuessed.spriteName = "016";
        ButtonAll.spriteName = "013";
        contentGuessed.gameObject.SetActive(true);
        contentAll.gameObject.SetActive(false);
    }

    private void RefreshPanel()
    {
        // Unity defers Destroy until the end of the frame, so childCount stays the same during the
        // loop and every old row gets removed.
        for (int index = 0; index < contentAll.transform.childCount; index++)
        {
            Destroy(contentAll.transform.GetChild(index).gameObject);
        }
        for (int index = 0; index < contentGuessed.transform.childCount; index++)
        {
            Destroy(contentGuessed.transform.GetChild(index).gameObject);
        }

        for (int index = 0; index < allGuessInfo.groups.Count; index++)
        {
            GameObject go = game_manager.Create_NGUI_Obj("GuessRewardButtonEachGroup");
            go.transform.parent = contentAll.transform;
            go.transform.localPosition = new Vector3(-200, -180, -25);
            go.transform.localScale = Vector3.one;

            go.GetComponent<CrossServerButtonEachGroup>().setFatherWindow(this);
            go.GetComponent<CrossServerButtonEachGroup>().Init(allGuessInfo.groups[index]);

            // A my_guess of "0" means no bet on this group. Any other value also puts a second
            // copy of the row, with the same data, under the guessed tab.
            if (allGuessInfo.groups[index].my_guess != "0")
            {
                GameObject go2 = game_manager.Create_NGUI_Obj("GuessRewardButtonEachGroup");
                go2.transform.parent = contentGuessed.transform;
                go2.transform.localPosition = new Vector3(-200, -180, -25);
                go2.transform.localScale = Vector3.one;

                go2.GetComponent<CrossServerButtonEachGroup>().setFatherWindow(this);
                go2.GetComponent<CrossServerButtonEachGroup>().Init(allGuessInfo.groups[index]);
            }
        }

        // These counts still include the old rows, because their destruction is deferred.
        print("contentAll transform:" + contentAll.transform.childCount);
        print("ContentGuessed transform" + contentGuessed.transform.childCount);

        // The reposition waits 0.25 seconds, so it runs after the old rows are gone and the new
        // rows are initialised.
        StartCoroutine(RepositionNow(0.25f));
    }

    private IEnumerator<WaitForSeconds> RepositionNow(float t)
    {
        yield return new WaitForSeconds(t);

        contentAll.GetComponent<UITable>().repositionNow = true;
        contentGuessed.GetComponent<UITable>().repositionNow = true;
    }

    private void saveReward(string id, string amount)
    {
        List<json_battle_reward_toolinfo> rewardList = new List<json_battle_reward_toolinfo>();
        json_battle_reward_toolinfo toolinfo = new json_battle_reward_toolinfo();
        toolinfo.id = id;
        toolinfo.amount = amount;
        rewardList.Add(toolinfo);
        // The single reward is stored in a static list, which the award window then reads.
        PVZ_battlemanager.csToolInfo = rewardList;
    }
    #region ReceiveData

    public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
    {
        base.Event_NetMessage(netNode, state);

        if (!checkReturnData(netNode))
            return;

        if (netNode.ID == (int)CrossServerMessageType.GroupInfoInGuess && netNode.description == "getGroupInGuessReward")
        {
            print(netNode.netNode.url);
            print(netNode.netNode.text);

            GroupInfoInGuess groupInfoInGuess = PVZ_jsonManager.MapToGroupInfo(netNode.netNode.text);
            CrossServerWindowGuess window = NGUI_manager.openWindow("CrossServerWindowGuess", null).GetComponent<CrossServerWindowGuess>();
            window.InitUI(groupInfoInGuess);

            // The guess window for the chosen group replaces this one.
            hideWindow();
        }
        else if (netNode.ID == 12104 && netNode.description == "guessAward")
        {
            print(netNode.netNode.url);
            print(netNode.netNode.text);

            rewardTools tmpRewardTools = PVZ_jsonManager.MapToRewardTools(netNode.netNode.text);

            saveReward(tmpRewardTools.tool_id, tmpRewardTools.amount);

            PVZ_windowbattleAward PVZ_windowbattleAward_script = NGUI_manager.openWindow("PVZ_windowbattleAward", null).GetComponent<PVZ_windowbattleAward>();
            PVZ_windowbattleAward_script.awardList_tool = PVZ_battlemanager.csToolInfo;
            // Tells the award window which window this reward came from.
            PVZ_windowbattleAward_script.lastWindowName = "CrossServerWindowGuessReward";
        }
        else if (netNode.ID == 12207 && netNode.description == "guessTop")
        {
            print(netNode.netNode.url);
            print(netNode.netNode.text);

            guessTopInfo info = PVZ_jsonManager.MapToGuessTopInfo(netNode.netNode.text);
            var window = NGUI_manager.openWindow("CrossServerWindowGuessRank", null).GetComponent<CrossServerWindowGuessRank>();
            window.InitUI(info);
        }
        else if (netNode.ID == 12101 && netNode.description == "RefreshAllGuess")
        {
            print(netNode.netNode.text);

            // A refresh rebuilds both lists through Init, which keeps the current tab because type
            // is static.
            Init(PVZ_jsonManager.MapToAllGuessInfo(netNode.netNode.text));
        }
    }
    #endregion

}

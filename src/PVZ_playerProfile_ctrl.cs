using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The player's own data (game_manager.Player), read from the server's user reply (its fields by
/// these names, numbers as JSON numbers, texts as strings): level and experience, money (Money)
/// and diamonds (RMB), VIP grade and end (seconds), honour, charm, arena rank, hunting and
/// challenge counts, flowerpots, the garden, friends, invite code and event flags.
/// </summary>
public class PVZ_playerProfile_ctrl
{
    public int Id;
    public string NickName = string.Empty;
    public int grade;
    public long Money;
    public int RMB;
    public int VIP_grade;
    public long _VipTime;
    public int Honour;
    public int charm;
    public int arenaRank;
    public int activity;
    public int exp;
    public int exp_min;
    public int exp_max;
    public int today_exp;
    public int today_exp_max;
    public int hunts;
    public int nowHunts;
    public int maxOpenCaveID;
    public int challengeMaxCount;
    public int challengeRemainCount;
    public int flowerpotNum;
    public int nowFlowerpotNum;
    public string faceUrl1 = string.Empty;
    public string inviteCode = string.Empty;
    public string has_dial_act = string.Empty;
    public string has_reward_first = string.Empty;
    public bool isNewPlayer = false;
    public PVZ_gardenInfo garden = new PVZ_gardenInfo();
    public List<PVZ_friendInfo> friends = new List<PVZ_friendInfo>();
    public PVZ_newPlayer_win newPlayer_win;

    /// <summary>
    /// Whether the player of that id is among the player's friends.
    /// </summary>
    public bool isMyFriend(string id)
    {
        foreach (PVZ_friendInfo friend in friends)
        {
            if (friend.getID().ToString() == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Asks the server for the player's data again; the window gets the reply as for any request.
    /// </summary>
    public static void sendUpdateRequire(NGUI_windowBase window)
    {
        CreatePlayer(window);
    }

    /// <summary>
    /// Asks the server for the player's data; game_manager.Player is set when it answers, and the
    /// window, if any, is told as for any reply.
    /// </summary>
    public static void CreatePlayer(NGUI_windowBase window)
    {
        game_manager.gameManager.StartCoroutine(loadPlayer(window));
    }

    public static IEnumerator loadPlayer(NGUI_windowBase window)
    {
        PVZ_netNode_ctrl node = PVZ_networkManager.createNetNode(window, "CreatePlayer", 0, PVZ_networkManager.ServerPath + "/pvz/index.php/default/user?pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie);
        yield return PVZ_networkManager.loadNetNode(node);
        if (node.state == net_state.loadingOver)
        {
            game_manager.Player = JsonMapper.ToObject<PVZ_playerProfile_ctrl>(node.netNode.text);
            if (game_manager.Player.garden.garden_ID == 0)
            {
                game_manager.Player.garden.garden_ID = game_manager.Player.Id;
            }
        }
        else
        {
            Debug.LogError("player data: " + node.netNode.error);
        }
        if (window != null)
        {
            window._NetMessage(node, node.state);
        }
    }
}

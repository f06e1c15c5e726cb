using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// The player's own data (game_manager.Player), read from the server's user reply.
/// </summary>
public class PVZ_playerProfile_ctrl
{
    public int Id;
    public string NickName = string.Empty;
    public int grade;
    public PVZ_newPlayer_win newPlayer_win;

    /// <summary>
    /// Asks the server for the player's data; game_manager.Player is set when it answers, and the
    /// window, if any, is told as for any reply.
    /// </summary>
    public static void CreatePlayer(NGUI_windowBase window)
    {
        game_manager.gameManager.StartCoroutine(loadPlayer(window));
    }

    private static IEnumerator loadPlayer(NGUI_windowBase window)
    {
        PVZ_netNode_ctrl node = PVZ_networkManager.createNetNode(window, "CreatePlayer", 0, PVZ_networkManager.ServerPath + "/pvz/index.php/default/user?pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie);
        yield return PVZ_networkManager.loadNetNode(node);
        if (node.state == net_state.loadingOver)
        {
            game_manager.Player = JsonMapper.ToObject<PVZ_playerProfile_ctrl>(node.netNode.text);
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

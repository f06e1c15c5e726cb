/*
 * Logging helpers that write only in debug builds, and only when the game manager's IsDebug is on.
 * print also echoes each message to NGUI's on-screen debug log, and a null message logs only
 * "null" to NGUIDebug.
 */
using UnityEngine;

public class pvz_monobase : MonoBehaviour
{
    public static void PrintDebug(object message)
    {
        if (Debug.isDebugBuild && game_manager.gameManager.IsDebug)
        {
            if (message == null)
            {
                NGUIDebug.Log("null");
                return;
            }
            Debug.Log(message.ToString());
        }
    }

    /// <summary>
    /// Static, so calls such as pvz_monobase.print(...) route here instead of to
    /// MonoBehaviour.print.
    /// </summary>
    public static void print(object message)
    {
        if (Debug.isDebugBuild && game_manager.gameManager.IsDebug)
        {
            if (message == null)
            {
                NGUIDebug.Log("null");
                return;
            }
            Debug.Log(message.ToString());
            NGUIDebug.Log(message.ToString());
        }
    }
}

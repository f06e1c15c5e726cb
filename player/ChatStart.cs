// The start's chat part: what the game's scene held for chat, made once the player's data is in.
using UnityEngine;

/// <summary>
/// Once game_manager.Player is set: the object "ChatManager" with ChatManager and
/// PVZ_WindowChatManager (FixedUpdate pumps the link, Update retries), the chat icon under the UI
/// root, and the chat window opened, linked with the manager and closed again; then the chat
/// server is started (PVZ_WindowChatManager.initChatServer) and this component goes.
/// </summary>
public class ChatStart : MonoBehaviour
{
    private PVZ_WindowChat window;

    private PVZ_playerProfile_ctrl before;

    /// <summary>
    /// Whether the start is due and not done yet; the player's wait awaits it.
    /// </summary>
    public bool pending
    {
        get { return game_manager.Player != null && game_manager.Player != before; }
    }

    /// <summary>
    /// Player data left from an earlier start in the same process (the tests') is not this start's.
    /// </summary>
    void Awake()
    {
        before = game_manager.Player;
    }

    void Update()
    {
        if (window == null)
        {
            if (!pending) return;
            GameObject manager = new GameObject("ChatManager", typeof(ChatManager), typeof(PVZ_WindowChatManager));
            PVZ_WindowChatManager.chatManager = manager.GetComponent<ChatManager>();
            GameObject icon = Object.Instantiate(Resources.Load("PVZ_buttonChatIcon")) as GameObject;
            icon.name = "PVZ_buttonChatIcon";
            icon.transform.parent = NGUI_manager.UIScaleRoot.transform;
            icon.transform.localScale = Vector3.one;
            PVZ_WindowChatManager.chatIcon = icon.GetComponent<PVZ_buttonChatIcon>();
            window = NGUI_manager.openWindow("PVZ_WindowChat", null).GetComponent<PVZ_WindowChat>();
            window.SetChatManager(PVZ_WindowChatManager.chatManager);
            PVZ_WindowChatManager.chatManager.SetWindowChat(window);
            return;
        }
        // The window opens in its Start (begin); only an opened window closes.
        if (window.getState() != GUI_state.normal) return;
        window.hideWindow();
        PVZ_WindowChatManager.initChatServer();
        Destroy(this);
    }
}

using UnityEngine;

/// <summary>
/// The main screen's chat icon; its mark shows that a private message came while the chat window
/// was closed.
/// </summary>
public class PVZ_buttonChatIcon : NGUI_buttonBase
{
    public UISprite messageMark;

    private void Awake()
    {
        this.messageMark.gameObject.SetActive(false);
    }

    public void HaveMessage()
    {
        this.messageMark.gameObject.SetActive(true);
    }

    public override void DoClickEvent()
    {
        this.messageMark.gameObject.SetActive(false);
        NGUI_manager.openWindow("PVZ_WindowChat");
    }
}

using UnityEngine;

/// <summary>
/// A message row of the chat window's message table. Where the row names a player (needprint), a
/// click on the name (ButtonNameCollider) makes that player the private chat partner and opens the
/// chat window's menu.
/// </summary>
public class PVZ_ButtonNormalChatMessage : NGUI_buttonBase
{
    public UIEventListener ButtonNameCollider;

    private string srcId;

    private string src;

    private PVZ_WindowChat window;

    public void init(string srcId, string text, string src, bool needprint, PVZ_WindowChat window)
    {
        this.srcId = srcId;
        this.src = src;
        this.window = window;
        this.textLabel.text = text;
        this.ButtonNameCollider.gameObject.SetActive(needprint);
        if (needprint)
        {
            this.ButtonNameCollider.onClick = this.OnNameClick;
        }
    }

    private void OnNameClick(GameObject go)
    {
        PVZ_WindowChat.messageSrcID = this.srcId;
        PVZ_WindowChat.setPersonalChatObj(this.srcId, this.src);
        this.window.buttonEventBase(go.name);
    }
}

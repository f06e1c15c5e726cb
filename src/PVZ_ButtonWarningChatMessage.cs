/// <summary>
/// A warning row of the chat window's message table.
/// </summary>
public class PVZ_ButtonWarningChatMessage : NGUI_buttonBase
{
    public void init(string text)
    {
        this.textLabel.text = text;
    }
}

/// <summary>
/// The options window that NGUI_buttonOption opens; its accept button saves the settings.
/// </summary>
public class NGUI_windowOption : NGUI_windowBase
{
    public NGUI_buttonOptionAccetp buttonAccept;
}

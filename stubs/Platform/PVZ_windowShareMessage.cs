// Stand-in for the share window (PVZ_windowShareMessage): sharing to a social network is an outside service, not here; nothing is shared.
/// <summary>
/// Sharing a result (kind, text) on a social network; no such service is here, so it does nothing.
/// </summary>
public class PVZ_windowShareMessage : NGUI_windowBase
{
    public static void ShowShareMessageWindow(int type, string text)
    {
    }
}

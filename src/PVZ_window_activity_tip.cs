/// <summary>
/// The daily activity window's tip.
/// </summary>
public class PVZ_window_activity_tip : NGUI_windowBase
{
}

/// <summary>
/// The daily sign-in panel of the rewards hub.
/// </summary>
public class PVZ_dayLogWindow : NGUI_windowBase
{
}

/// <summary>
/// The activation panel of the rewards hub.
/// </summary>
public class PVZ_activateWindow : NGUI_windowBase
{
}

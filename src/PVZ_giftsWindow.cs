/// <summary>
/// The gift panel of the rewards hub.
/// </summary>
public class PVZ_giftsWindow : NGUI_windowBase
{
}

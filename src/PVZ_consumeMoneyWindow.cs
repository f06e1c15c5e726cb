/// <summary>
/// The spending panel of the rewards hub.
/// </summary>
public class PVZ_consumeMoneyWindow : NGUI_windowBase
{
}

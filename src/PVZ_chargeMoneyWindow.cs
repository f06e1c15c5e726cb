/// <summary>
/// The top-up panel of the rewards hub.
/// </summary>
public class PVZ_chargeMoneyWindow : NGUI_windowBase
{
}

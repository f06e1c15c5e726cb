/// <summary>
/// The membership window. The card window opened from it gives it the shop id of the card on sale.
/// </summary>
public class PVZ_VipWindows : NGUI_windowBase
{
    public string toolID;
}

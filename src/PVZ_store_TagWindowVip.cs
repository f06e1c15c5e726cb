/// <summary>
/// The shop's membership page. The card window opened from it gives it the shop id of the card on
/// sale.
/// </summary>
public class PVZ_store_TagWindowVip : NGUI_windowBase
{
    public string vip_tooID;
}

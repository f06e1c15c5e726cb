/// <summary>
/// One good of the cross-server shop: its shop id, the tool it gives (p_id), the price and the
/// most that can be bought.
/// </summary>
public class CrossServerShopItemJson
{
    public string id;
    public string p_id;
    public string price;
    public string num;
}

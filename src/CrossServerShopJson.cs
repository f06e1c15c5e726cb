using System.Collections.Generic;

/// <summary>
/// The cross-server shop's goods (shop.getmerchandises type 8), a list of items.
/// </summary>
public class CrossServerShopJson : List<CrossServerShopItemJson>
{
}

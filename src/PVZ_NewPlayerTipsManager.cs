/// <summary>
/// New-player tips by the place that asks for them. No place of this client has a tip, so nothing
/// is shown.
/// </summary>
public static class PVZ_NewPlayerTipsManager
{
    public enum PlacesForNewPlayerTips
    {
        activity,
        awardGet
    }

    public static void CheckShowNewPlayerTips(PlacesForNewPlayerTips place, NGUI_windowBase window)
    {
    }
}

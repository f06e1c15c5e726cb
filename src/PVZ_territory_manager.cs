/// <summary>
/// Territory data; the cross-server windows ask it only for the current time.
/// </summary>
public class PVZ_territory_manager
{
    /// <summary>
    /// The current time as a unix timestamp in seconds, to compare with the VIP end times the
    /// server sends.
    /// </summary>
    public static double GetCurrentTime()
    {
        return game_manager.GetTimeStamp();
    }
}

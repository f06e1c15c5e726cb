using System.Diagnostics;

/// <summary>
/// The machine's clock in milliseconds (ping round trips).
/// </summary>
public class TimeKit
{
    private static Stopwatch clock = Stopwatch.StartNew();

    public static long getMillisTime()
    {
        return clock.ElapsedMilliseconds;
    }
}

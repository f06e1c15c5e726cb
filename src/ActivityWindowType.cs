/// <summary>
/// The event kinds by the name the XSCZ window compares with; each value is the ActivityType of the
/// same name.
/// </summary>
public static class ActivityWindowType
{
    public const ActivityType Current = ActivityType.Current;
}

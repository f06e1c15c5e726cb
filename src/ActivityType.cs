/// <summary>
/// Which event an event window shows: the running one or the one before it.
/// </summary>
public enum ActivityType
{
    Current,
    Last
}

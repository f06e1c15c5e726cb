/// <summary>
/// A hunting-ground cave's state: 0 is a cave not yet opened, ARRIVE one that can be fought,
/// ARRIVE_NO one still locked for a time.
/// </summary>
public enum HoleType
{
    ARRIVE = 1,
    ARRIVE_NO = 2
}

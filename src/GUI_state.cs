/// <summary>
/// A window's state: never opened (or closed), opening, open, closing.
/// </summary>
public enum GUI_state
{
    NeverStart,
    Onstart,
    normal,
    OnOver
}

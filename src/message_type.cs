/// <summary>
/// Two message kinds, with DIALOG_YES as 0 and WIN_DISTROY as 1.
/// </summary>
public enum message_type
{
    DIALOG_YES,
    WIN_DISTROY
}

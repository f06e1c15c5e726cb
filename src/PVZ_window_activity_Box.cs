/// <summary>
/// One task row of the daily activity window: the task's name, its progress and the points it gave.
/// </summary>
public class PVZ_window_activity_Box : NGUI_buttonBase
{
    public UILabel qName;
    public UILabel isDone;
    public UILabel qNum;
}

/// <summary>
/// One daily task: its name, progress count, the count that finishes it, and the points it gives.
/// </summary>
public class PVZ_json_activityTaskItem
{
    public string name;
    public string count;
    public string finish;
    public string aPoint;
}

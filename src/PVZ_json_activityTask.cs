using System.Collections.Generic;

/// <summary>
/// The day's tasks: how many are finished, and each task.
/// </summary>
public class PVZ_json_activityTask
{
    public string finish_num;
    public List<PVZ_json_activityTaskItem> item;
}

using System.Collections.Generic;

/// <summary>
/// The daily activity reply: the player's activity points, the day's tasks, the three point
/// milestones and the four medal exchanges.
/// </summary>
public class PVZ_json_foractivity
{
    public string allAPoint;
    public PVZ_json_activityTask task;
    public List<PVZ_json_activityTool> aTool;
    public List<PVZ_json_activityTool> exchange;
}

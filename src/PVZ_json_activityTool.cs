/// <summary>
/// A milestone or exchange entry: the item it gives and, for milestones, its state ("2" can be
/// claimed; "1" and "3" cannot).
/// </summary>
public class PVZ_json_activityTool
{
    public string toolId;
    public string state;
}

using System.Collections.Generic;

/// <summary>
/// The LJCZ event reply: its dates, status, close time, whether a past event exists, and its tiers.
/// </summary>
public class ActivityLJCZClass
{
    public string start;
    public string end;
    public string status;
    public string close;
    public string has_old;
    public List<ActivityLJCZRewardInfo> reward_info;
}

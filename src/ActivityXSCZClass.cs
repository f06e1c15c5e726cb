using System.Collections.Generic;

/// <summary>
/// The XSCZ event reply: its dates, status, close time, whether a past event exists, the player's
/// top-up total and its tiers.
/// </summary>
public class ActivityXSCZClass
{
    public string start;
    public string end;
    public string status;
    public string close;
    public string has_old;
    public string topup_total;
    public List<ActivityXSCZRewardInfo> reward_info;
}

using System.Collections.Generic;

/// <summary>
/// The CZSL event reply: its dates, status, close time, whether a past event exists, and its tiers.
/// </summary>
public class ActivityCZSLClass
{
    public string start;
    public string end;
    public string status;
    public string close;
    public string has_old;
    public List<ActivityCZSLRrewadInfo> reward_info;
}

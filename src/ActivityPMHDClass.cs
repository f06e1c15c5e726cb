/// <summary>
/// The PMHD ranking event reply: its dates, status, close time, whether a past event exists, and
/// its three brackets.
/// </summary>
public class ActivityPMHDClass
{
    public string start;
    public string end;
    public string status;
    public string close;
    public string has_old;
    public ActivityPMHDRewardInfo reward_info;
}

/// <summary>
/// The CZLB event reply: its dates, status, close time, whether a past event exists, and its
/// reward.
/// </summary>
public class ActivityCZLBClass
{
    public string start;
    public string end;
    public string status;
    public string close;
    public string has_old;
    public ActivityCZLBRewardInfo reward_info;
}

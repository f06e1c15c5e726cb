/// <summary>
/// The three rank brackets of the PMHD event.
/// </summary>
public class ActivityPMHDRewardInfo
{
    public ActivityPMHDRewardItem A;
    public ActivityPMHDRewardItem B;
    public ActivityPMHDRewardItem C;
}

/// <summary>
/// The player shown in a PMHD bracket.
/// </summary>
public class ActivityPMHDUser
{
    public string nickname;
    public string grade;
    public string rank;
    public string vip_grade;
    public string vip_etime;
    public string face;
}

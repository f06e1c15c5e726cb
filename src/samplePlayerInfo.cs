/// <summary>
/// A player's short profile (reply of "getuserinfo"): JSON strings mapped by PVZ_jsonManager.
/// </summary>
public class samplePlayerInfo
{
    public string nickname;

    public string grade;

    public string rank;

    public string face;
}

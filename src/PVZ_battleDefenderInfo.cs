/// <summary>
/// The defender of a player fight: name, level, arena rank, face URL, VIP grade and VIP end.
/// </summary>
public class PVZ_battleDefenderInfo
{
    private string nickName = string.Empty;
    private int grade;
    private int areanRank;
    private string faceUrl = string.Empty;
    private int vip_grade;
    private long vipEndTime;

    public string getNickName() { return nickName; }
    public int getGrade() { return grade; }
    public int getAreanRank() { return areanRank; }
    public string getFaceUrl() { return faceUrl; }
    public int getVip_grade() { return vip_grade; }
    public long getVipEndTime() { return vipEndTime; }
}

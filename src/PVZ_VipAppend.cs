/// <summary>
/// The VIP data of a reply: the VIP's end time (seconds).
/// </summary>
public class PVZ_VipAppend
{
    public string vip_etime;
}

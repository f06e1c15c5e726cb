/// <summary>
/// A reply that changes the player's VIP: append holds the new VIP data.
/// </summary>
public class PVZ_VipReturnClass
{
    public PVZ_VipAppend append;
}

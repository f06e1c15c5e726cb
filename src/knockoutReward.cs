using System.Collections.Generic;

/// <summary>
/// The knockoutReward reply: the player's knockout rank, the last box claimed (status), the end
/// of claiming, and each rank's box of tools.
/// </summary>
public class knockoutReward
{
    public string myRank;
    public string status;
    public string etime;
    public List<eachreward> reward;
}

using System.Collections.Generic;

/// <summary>
/// A battle's fight log as the server sends it (StoneDungeonsCaveFightLog.fightLog, the battle
/// reply PVZ_battlemanager.jsonData): whether the player won, the points won (upi), the rewards,
/// and the attacking plants.
/// </summary>
public class PVZ_battleJsonClass
{
    public string is_winning;
    public string upi;
    public PVZ_battleRewardData rewardData;
    public List<object> assailants = new List<object>();
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reward entry as it arrives from JSON; both fields are strings and are converted with
/// Convert.ToInt32 where used, so a non-numeric value throws there.
/// </summary>
public class PVZ_JewelMineRewardInfo
{
    public string id;
    public string amount;

    public PVZ_JewelMineRewardInfo()
    {

    }

    public PVZ_JewelMineRewardInfo(string rewardId, string rewardCount)
    {
        id = rewardId;
        amount = rewardCount;
    }
}

/// <summary>
/// Stage data for one mine gate; every number is kept as a string, and level_reward may be null
/// (the tutorial sets it so).
/// </summary>
public class PVZ_Json_JewelMineGateInfo
{
    public string count;
    public string level;
    public string probability;
    public string max_multiple;
    public List<PVZ_JewelMineZombiesInfo> zombies;
    public string helper;
    public string can_buy_count;
    public string rate;
    public List<PVZ_JewelMineRewardInfo> level_reward;
}

/// <summary>
/// Outcome of hitting one zombie; any of the reward lists may be null, so readers must check before
/// iterating.
/// </summary>
public class PVZ_JewelMineZombieBeatInfo
{
    public List<PVZ_JewelMineRewardInfo> beat_reward;
    public string is_death;
    public string is_first;
    public string is_up;
    public string multiple;
    public List<PVZ_JewelMineRewardInfo> up_reward;
    public string probability;
    public List<PVZ_JewelMineRewardInfo> first_reward;
    public string rate;
}

using System.Collections.Generic;

/// <summary>
/// A battle's rewards: items and plants, each an id with an amount.
/// </summary>
public class PVZ_battleRewardData
{
    public List<json_battle_reward_toolinfo> tools = new List<json_battle_reward_toolinfo>();
    public List<json_battle_reward_toolinfo> organisms = new List<json_battle_reward_toolinfo>();
}

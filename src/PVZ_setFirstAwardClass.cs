using System.Collections.Generic;

/// <summary>
/// A claim reply that lists the items given.
/// </summary>
public class PVZ_setFirstAwardClass
{
    public List<json_battle_reward_toolinfo> reward;
}

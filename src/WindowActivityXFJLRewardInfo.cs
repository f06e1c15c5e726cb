using System.Collections.Generic;

/// <summary>
/// One XFJL tier: the amount, its state ("0" not claimed, "1" claimed) and its items.
/// </summary>
public class WindowActivityXFJLRewardInfo
{
    public string num;
    public string type;
    public List<json_battle_reward_toolinfo> content;
}

using System.Collections.Generic;

/// <summary>
/// The CZLB reward: claims still open, the top-up and bonus amounts, the totals and the items.
/// </summary>
public class ActivityCZLBRewardInfo
{
    public string can_reward_cnt;
    public string to_money;
    public string give_money;
    public string reward_total;
    public string total_reward_cnt;
    public List<Content> tools;
}

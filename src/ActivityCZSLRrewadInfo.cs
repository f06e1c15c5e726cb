using System.Collections.Generic;

/// <summary>
/// One CZSL tier: its type, whether it can be claimed ("1"), the amount, claims made and the limit,
/// and its items.
/// </summary>
public class ActivityCZSLRrewadInfo
{
    public string type;
    public string can;
    public string money;
    public string rewarded_cnt;
    public string max_reward_cnt;
    public List<Content> tools;
}

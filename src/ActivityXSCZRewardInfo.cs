using System.Collections.Generic;

/// <summary>
/// One XSCZ tier: its type, its state ("1" can be claimed, "2" claimed), the amount and its items.
/// </summary>
public class ActivityXSCZRewardInfo
{
    public string type;
    public string can;
    public string money;
    public List<Content> tools;
}

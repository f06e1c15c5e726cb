using System.Collections.Generic;

/// <summary>
/// One PMHD bracket: its state ("1" can be claimed, "2" claimed), its items, and the ranked player
/// (null when there is none).
/// </summary>
public class ActivityPMHDRewardItem
{
    public string can;
    public List<Content> content;
    public ActivityPMHDUser user;
}

using System.Collections.Generic;

/// <summary>
/// The reply to an event claim: the items given.
/// </summary>
public class ActivityRewardInfo
{
    public List<Content> tools;
}

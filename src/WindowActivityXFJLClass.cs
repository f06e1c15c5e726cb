using System.Collections.Generic;

/// <summary>
/// The XFJL spending event reply: the amount spent, the previous and next tier amounts, and the
/// tiers.
/// </summary>
public class WindowActivityXFJLClass
{
    public string num;
    public string pre;
    public string next;
    public List<WindowActivityXFJLRewardInfo> storeObject;
}

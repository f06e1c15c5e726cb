using System.Collections.Generic;

/// <summary>
/// One rank's reward box of the knockout: the rank and its tools.
/// </summary>
public class eachreward
{
    public string rank;
    public List<rewardTools> tools;
}

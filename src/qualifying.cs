using System.Collections.Generic;

/// <summary>
/// The qualifying screen's data (serverbattle.qualifying): the player's challenges, points and
/// merit, the stage's end time, the player's group and server group, the price of one more
/// challenge and the rewards of a fight.
/// </summary>
public class qualifying
{
    public string remaining_challenges;
    public string integral;
    public string meritorious;
    public string qualifyingEndTime;
    public string userGroup;
    public string serverGroup;
    public qualifyingAddCount add_count;
    public List<rewardTools> reward;
}

using System.Collections.Generic;

/// <summary>
/// The knockout bracket (serverbattle.knockout): the next stage's start, the player's guesses,
/// the server group, the players and the matches.
/// </summary>
public class knockout
{
    public string next_stime;
    public string myGuess;
    public string serverGroup;
    public List<crossServerUser> users;
    public List<FinalGroup> groups;
}

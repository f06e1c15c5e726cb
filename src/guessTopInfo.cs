using System.Collections.Generic;

/// <summary>
/// The guessTop reply: the player's own guess amount and the ranking of guessers.
/// </summary>
public class guessTopInfo
{
    public string my_amount;
    public List<userInGuessRank> top;
}

/// <summary>
/// A guesser of the guess ranking: a cross-server player with a rank and an amount.
/// </summary>
public class userInGuessRank : crossServerUser
{
    public string rank;
    public string amount;
}

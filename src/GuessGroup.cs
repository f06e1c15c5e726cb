/// <summary>
/// One match of the guess list: id, stage, reward type, lucky mark, winner, the player's guess,
/// whether its reward was taken, and the two players.
/// </summary>
public class GuessGroup
{
    public string id;
    public string stage;
    public string type;
    public string lucky;
    public string winner;
    public string my_guess;
    public string award;
    public crossServerUser user_a;
    public crossServerUser user_b;
}

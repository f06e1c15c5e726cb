/// <summary>
/// The getOpponent reply: the player's own side and the opponent found, each with its team.
/// </summary>
public class Opponent
{
    public crossServerUser my;
    public crossServerUser opponent;
}

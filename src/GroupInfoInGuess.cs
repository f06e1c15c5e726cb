/// <summary>
/// The getGroup reply: the paid and VIP guess costs, the reward tool and the two players with
/// their teams.
/// </summary>
public class GroupInfoInGuess
{
    public string cost1;
    public string cost2;
    public string reward;
    public crossServerUser user_a;
    public crossServerUser user_b;
}

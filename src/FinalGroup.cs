/// <summary>
/// One match of the knockout bracket: its place (index, from 1), id, status (1 guess, 2 guess
/// rewards, 3 replay, 4 not yet), winner and the two players' ids.
/// </summary>
public class FinalGroup
{
    public string index;
    public string id;
    public string status;
    public string winner;
    public string user_a;
    public string user_b;
}

/// <summary>
/// The price of one more qualifying challenge: its cost in diamonds and how many it buys.
/// </summary>
public class qualifyingAddCount
{
    public string cost;
    public string n;
}

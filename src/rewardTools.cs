/// <summary>
/// A rewarded tool and its amount (the guessAward reply, a knockout box's tools, and with its
/// index a qualifying fight's rewards).
/// </summary>
public class rewardTools
{
    public string index;
    public string tool_id;
    public string amount;
}

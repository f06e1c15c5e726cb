/// <summary>
/// A cross-server fight's sides as its fight log gives them: the attacker and the defender.
/// </summary>
public class crossServerFightLog
{
    public crossServerUser assailant;
    public crossServerUser defender;
}

/// <summary>
/// One reward entry of a limited-time event record.
/// </summary>
public class Reward
{
}

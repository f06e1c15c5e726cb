/// <summary>
/// One continuous-login reward: its kind ("1" coins, "2" vouchers) and amount.
/// </summary>
public class ActivityContinuousLoginRewardInfo
{
    public string type;
    public string num;
}

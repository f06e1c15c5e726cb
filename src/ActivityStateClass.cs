/// <summary>
/// The top-up activities that are on, each with its claimable count; an activity that is off is
/// null.
/// </summary>
public class ActivityStateClass
{
    public ActivityStateItem conlogin;
    public ActivityStateItem groupbuy;
    public ActivityStateItem first;
}

/// <summary>
/// One top-up activity's state: how many rewards can be claimed.
/// </summary>
public class ActivityStateItem
{
    public string can;
}

/// <summary>
/// One reward entry of a gift event record.
/// </summary>
public class storeObjectClass
{
}

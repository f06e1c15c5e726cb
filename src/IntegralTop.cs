/// <summary>
/// The getIntegralTop reply; the ranking window reads none of its fields.
/// </summary>
public class IntegralTop
{
}

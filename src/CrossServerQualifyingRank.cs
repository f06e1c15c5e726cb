/// <summary>
/// The qualifying points ranking window, opened on the getIntegralTop reply.
/// </summary>
public class CrossServerQualifyingRank : NGUI_windowBase
{
    public IntegralTop topJson;

    public void setMode(IntegralTop mode)
    {
        topJson = mode;
    }
}

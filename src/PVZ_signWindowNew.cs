/// <summary>
/// The sign-in window. j is reset to 0 whenever the sign-in data is loaded again.
/// </summary>
public class PVZ_signWindowNew : NGUI_windowBase
{
    public static int j = 0;

    private PVZ_signNewClass signData;

    /// <summary>
    /// Takes the sign-in data the window shows.
    /// </summary>
    public void InitSignAndLianXuSignAward(PVZ_signNewClass data)
    {
        signData = data;
    }
}

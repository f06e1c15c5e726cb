/// <summary>
/// The compound window (prefab "PVZ_windowCompound"); activetab names the tab it shows.
/// </summary>
public class PVZ_windowCommpound : NGUI_windowBase
{
    public string activetab = "tab1";
}

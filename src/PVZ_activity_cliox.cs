/// <summary>
/// A part of the daily activity window.
/// </summary>
public class PVZ_activity_cliox : pvz_monobase
{
}

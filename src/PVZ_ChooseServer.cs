/// <summary>
/// The server the player plays on; the settings window shows its name.
/// </summary>
public class PVZ_ChooseServer
{
	public static string chooseServerName = string.Empty;
}

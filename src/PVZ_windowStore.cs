/// <summary>
/// The shop window. isOpenFromWindowMain tells whether the main screen opened it (false when
/// another window, such as the gem exchange, did).
/// </summary>
public class PVZ_windowStore : NGUI_windowBase
{
	public bool isOpenFromWindowMain = true;
}

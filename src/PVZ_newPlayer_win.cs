/// <summary>
/// The new player's tutorial window; while it is set, replies are not checked.
/// </summary>
public class PVZ_newPlayer_win : NGUI_windowBase
{
}

/// <summary>
/// A friend row's interact button; it keeps the friend it belongs to.
/// </summary>
public class PVZ_buttonInteractFriend : NGUI_buttonBase
{
	private string friendID;

	private string friendName;

	public void init(string id, string nickName)
	{
		friendID = id;
		friendName = nickName;
	}
}

/// <summary>
/// A recommended player's add button: asks the server to send that player a friend request
/// (reply 1011, "true" or "false", to the friends window).
/// </summary>
public class PVZ_buttonAddFriend : NGUI_buttonBase
{
	private string friendID;

	public void init(string id)
	{
		friendID = id;
	}

	public override void DoClickEvent()
	{
		base.DoClickEvent();
		string url = PVZ_networkManager.ServerPath + "/pvz/index.php/friend/add?id=" + friendID + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		PVZ_netNode_ctrl node = PVZ_networkManager.createNetNode(fatherWindow, "AddFriend", 1011, url);
		PVZ_networkManager.setFullScreentLoading(false);
		PVZ_networkManager.CleanNetNodeList();
		PVZ_networkManager.addNetNodeToList(node);
		PVZ_networkManager.beginNetNodeList();
	}
}

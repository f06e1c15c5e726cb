/// <summary>
/// A friend request's accept button: asks the server to accept that player (reply 1013, "true"
/// or "false", to the friends window).
/// </summary>
public class PVZ_buttonAcceptFriend : NGUI_buttonBase
{
	private string friendID;

	public void init(string id)
	{
		friendID = id;
	}

	public override void DoClickEvent()
	{
		base.DoClickEvent();
		string url = PVZ_networkManager.ServerPath + "/pvz/index.php/friend/accept?id=" + friendID + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		PVZ_netNode_ctrl node = PVZ_networkManager.createNetNode(fatherWindow, "AcceptFriend", 1013, url);
		PVZ_networkManager.setFullScreentLoading(false);
		PVZ_networkManager.CleanNetNodeList();
		PVZ_networkManager.addNetNodeToList(node);
		PVZ_networkManager.beginNetNodeList();
	}
}

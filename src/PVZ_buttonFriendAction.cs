/// <summary>
/// A button of a player's row in the friends window (add, accept, delete): it keeps that player's
/// id and asks the server for friend/&lt;action&gt;?id= that player, the reply going to the window.
/// </summary>
public class PVZ_buttonFriendAction : NGUI_buttonBase
{
	protected string friendID;

	protected void sendFriendRequest(string action, string description, int id)
	{
		string url = PVZ_networkManager.ServerPath + "/pvz/index.php/friend/" + action + "?id=" + friendID + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		PVZ_netNode_ctrl node = PVZ_networkManager.createNetNode(fatherWindow, description, id, url);
		PVZ_networkManager.setFullScreentLoading(false);
		PVZ_networkManager.CleanNetNodeList();
		PVZ_networkManager.addNetNodeToList(node);
		PVZ_networkManager.beginNetNodeList();
	}
}

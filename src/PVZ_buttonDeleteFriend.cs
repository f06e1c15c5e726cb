using UnityEngine;

/// <summary>
/// A friend row's delete button: asks the server to delete that friend (reply 3333
/// "DeleteFriend", "true" or "false", to the friends window).
/// </summary>
public class PVZ_buttonDeleteFriend : NGUI_buttonBase
{
	private string friendID;

	private string friendName;

	public void init(string id, string nickName)
	{
		friendID = id;
		friendName = nickName;
	}

	public override void DoClickEvent()
	{
		base.DoClickEvent();
		string url = PVZ_networkManager.ServerPath + "/pvz/index.php/friend/delete?id=" + friendID + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		PVZ_netNode_ctrl node = PVZ_networkManager.createNetNode(fatherWindow, "DeleteFriend", 3333, url);
		PVZ_networkManager.setFullScreentLoading(false);
		PVZ_networkManager.CleanNetNodeList();
		PVZ_networkManager.addNetNodeToList(node);
		PVZ_networkManager.beginNetNodeList();
	}
}

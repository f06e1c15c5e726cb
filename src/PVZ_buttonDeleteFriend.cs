using UnityEngine;

/// <summary>
/// A friend row's delete button: asks the server to delete that friend (reply 3333
/// "DeleteFriend", "true" or "false", to the friends window).
/// </summary>
public class PVZ_buttonDeleteFriend : PVZ_buttonFriendAction
{
	private string friendName;

	public void init(string id, string nickName)
	{
		friendID = id;
		friendName = nickName;
	}

	public override void DoClickEvent()
	{
		base.DoClickEvent();
		sendFriendRequest("delete", "DeleteFriend", 3333);
	}
}

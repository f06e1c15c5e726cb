/// <summary>
/// A recommended player's add button: asks the server to send that player a friend request
/// (reply 1011, "true" or "false", to the friends window).
/// </summary>
public class PVZ_buttonAddFriend : PVZ_buttonFriendAction
{
	public void init(string id)
	{
		friendID = id;
	}

	public override void DoClickEvent()
	{
		base.DoClickEvent();
		sendFriendRequest("add", "AddFriend", 1011);
	}
}

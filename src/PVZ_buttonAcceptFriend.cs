/// <summary>
/// A friend request's accept button: asks the server to accept that player (reply 1013, "true"
/// or "false", to the friends window).
/// </summary>
public class PVZ_buttonAcceptFriend : PVZ_buttonFriendAction
{
	public void init(string id)
	{
		friendID = id;
	}

	public override void DoClickEvent()
	{
		base.DoClickEvent();
		sendFriendRequest("accept", "AcceptFriend", 1013);
	}
}

/// <summary>
/// The chat window's add button (its name menu): asks the server to send the player whose name was
/// clicked a friend request (reply 778 "AddFriend", "true" or "false", to the chat window).
/// </summary>
public class PVZ_buttonChatAddFriend : PVZ_buttonFriendAction
{
	public override void DoClickEvent()
	{
		friendID = PVZ_WindowChat.personalChatObjID;
		sendFriendRequest("add", "AddFriend", 778);
	}
}

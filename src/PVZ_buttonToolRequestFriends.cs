using UnityEngine;

/// <summary>
/// One row of the friend requests: face, name, grade and the accept button.
/// </summary>
public class PVZ_buttonToolRequestFriends : PVZ_buttonToolFriendRow
{
	public PVZ_buttonAcceptFriend buttonAccept;
}

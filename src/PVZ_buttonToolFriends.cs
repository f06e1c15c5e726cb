using UnityEngine;

/// <summary>
/// One row of the recommended players: face, name, grade and the add button.
/// </summary>
public class PVZ_buttonToolFriends : PVZ_buttonToolFriendRow
{
	public PVZ_buttonAddFriend buttonAdd;
}

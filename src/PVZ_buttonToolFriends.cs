using UnityEngine;

/// <summary>
/// One row of the recommended players: face, name, grade and the add button.
/// </summary>
public class PVZ_buttonToolFriends : NGUI_buttonBase
{
	public UISprite ico;

	public UILabel nickName;

	public UILabel grade;

	public PVZ_buttonAddFriend buttonAdd;
}

using UnityEngine;

/// <summary>
/// One row of the friend requests: face, name, grade and the accept button.
/// </summary>
public class PVZ_buttonToolRequestFriends : NGUI_buttonBase
{
	public UISprite ico;

	public UILabel nickName;

	public UILabel grade;

	public PVZ_buttonAcceptFriend buttonAccept;
}

using UnityEngine;

/// <summary>
/// A player's row in a list of the friends window (PVZ_contentFriendRows): face, name and grade.
/// </summary>
public class PVZ_buttonToolFriendRow : NGUI_buttonBase
{
	public UISprite ico;

	public UILabel nickName;

	public UILabel grade;
}

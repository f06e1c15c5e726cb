using UnityEngine;

/// <summary>
/// One row of the friend list: face, name, grade, VIP badge and the row's buttons.
/// </summary>
public class PVZ_buttonToolMyFriends1 : NGUI_buttonBase
{
	public UISprite ico;

	public UILabel nickName;

	public UILabel grade;

	public UISprite vip_level;

	public PVZ_buttonDeleteFriend buttonDeleteFriend;

	public PVZ_buttonInteractFriend buttonInteract;
}

using UnityEngine;

/// <summary>
/// The main window's friends button, with the number of friend requests waiting.
/// </summary>
public class PVZ_buttonFriend : NGUI_buttonBase
{
	public UILabel requestCountLabel;

	public void SetRequestCountLabel(int num)
	{
		requestCountLabel.text = num.ToString();
	}

	public override void DoClickEvent()
	{
		NGUI_manager.openWindow("PVZ_windowFriends", fatherWindow);
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The recommended players' list of the friends window: one row a player of the window's
/// friendList, each with its add button.
/// </summary>
public class PVZ_contentFriends : PVZ_contentFriendRows<PVZ_buttonToolFriends>
{
	protected override List<PVZ_friendInfo> getPlayers()
	{
		return (fatherWindow as PVZ_windowFriends).friendList;
	}

	protected override void initRow(PVZ_buttonToolFriends button, PVZ_friendInfo info)
	{
		button.buttonAdd.init(info.getID().ToString());
		button.buttonAdd.setFatherWindow(fatherWindow);
	}
}

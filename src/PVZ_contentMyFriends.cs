using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The friend requests list of the friends window: one row a player asking, from the window's
/// myfriendList, each with its accept button.
/// </summary>
public class PVZ_contentMyFriends : PVZ_contentFriendRows<PVZ_buttonToolRequestFriends>
{
	protected override List<PVZ_friendInfo> getPlayers()
	{
		return (fatherWindow as PVZ_windowFriends).myfriendList;
	}

	protected override void initRow(PVZ_buttonToolRequestFriends button, PVZ_friendInfo info)
	{
		button.buttonAccept.init(info.getID().ToString());
		button.buttonAccept.setFatherWindow(fatherWindow);
	}
}

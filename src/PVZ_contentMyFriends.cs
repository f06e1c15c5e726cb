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
		button.nickName.text = PVZ_XML_manager.getLanguageByName("@friends09") + ":" + info.getNickName();
		button.grade.text = PVZ_XML_manager.getLanguageByName("@friends17") + ":" + info.getGrade();
		NGUI_manager.getSpriteName(button.ico, info.getFaceUrl());
		button.buttonAccept.init(info.getID().ToString());
		button.buttonAccept.setFatherWindow(fatherWindow);
	}
}

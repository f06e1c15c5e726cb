using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The friend requests list of the friends window: one row a player asking, from the window's
/// myfriendList, each with its accept button.
/// </summary>
public class PVZ_contentMyFriends : pvz_monobase
{
	public NGUI_windowBase fatherWindow;

	/// <summary>
	/// Set once init has built the rows.
	/// </summary>
	public bool loaded = false;

	private List<PVZ_buttonToolRequestFriends> buttonList = new List<PVZ_buttonToolRequestFriends>();

	/// <summary>
	/// Replaces the rows with the first count players of the father's myfriendList, rows named
	/// "0PVZ_buttonToolRequestFriends", "1PVZ_buttonToolRequestFriends"... 90 units apart going down.
	/// </summary>
	public void init(int count)
	{
		loaded = false;
		foreach (PVZ_buttonToolRequestFriends old in buttonList)
		{
			NGUITools.Destroy(old.gameObject);
		}
		buttonList.Clear();
		List<PVZ_friendInfo> friends = (fatherWindow as PVZ_windowFriends).myfriendList;
		for (int i = 0; i < count; i++)
		{
			PVZ_friendInfo info = friends[i];
			GameObject obj = game_manager.Create_NGUI_Obj("PVZ_buttonToolRequestFriends");
			obj.transform.parent = transform;
			obj.transform.localPosition = new Vector3(0, i * -90, 0);
			obj.transform.localScale = Vector3.one;
			obj.name = i.ToString() + obj.name;
			PVZ_buttonToolRequestFriends button = obj.GetComponent<PVZ_buttonToolRequestFriends>();
			button.setFatherWindow(fatherWindow);
			button.nickName.text = PVZ_XML_manager.getLanguageByName("@friends09") + ":" + info.getNickName();
			button.grade.text = PVZ_XML_manager.getLanguageByName("@friends17") + ":" + info.getGrade();
			NGUI_manager.getSpriteName(button.ico, info.getFaceUrl());
			button.buttonAccept.init(info.getID().ToString());
			button.buttonAccept.setFatherWindow(fatherWindow);
			buttonList.Add(button);
		}
		loaded = true;
	}

	public void showAllButton()
	{
		foreach (PVZ_buttonToolRequestFriends button in buttonList)
		{
			button.gameObject.SetActive(true);
		}
	}

	public void hideAllButton()
	{
		foreach (PVZ_buttonToolRequestFriends button in buttonList)
		{
			button.gameObject.SetActive(false);
		}
	}
}

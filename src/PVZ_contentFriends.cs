using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The recommended players' list of the friends window: one row a player of the window's
/// friendList, each with its add button.
/// </summary>
public class PVZ_contentFriends : pvz_monobase
{
	public NGUI_windowBase fatherWindow;

	/// <summary>
	/// Set once init has built the rows.
	/// </summary>
	public bool loaded = false;

	private List<PVZ_buttonToolFriends> buttonList = new List<PVZ_buttonToolFriends>();

	/// <summary>
	/// Replaces the rows with the first count players of the father's friendList, rows named
	/// "0PVZ_buttonToolFriends", "1PVZ_buttonToolFriends"... 90 units apart going down.
	/// </summary>
	public void init(int count)
	{
		loaded = false;
		foreach (PVZ_buttonToolFriends old in buttonList)
		{
			NGUITools.Destroy(old.gameObject);
		}
		buttonList.Clear();
		List<PVZ_friendInfo> friends = (fatherWindow as PVZ_windowFriends).friendList;
		for (int i = 0; i < count; i++)
		{
			PVZ_friendInfo info = friends[i];
			GameObject obj = game_manager.Create_NGUI_Obj("PVZ_buttonToolFriends");
			obj.transform.parent = transform;
			obj.transform.localPosition = new Vector3(0, i * -90, 0);
			obj.transform.localScale = Vector3.one;
			obj.name = i.ToString() + obj.name;
			PVZ_buttonToolFriends button = obj.GetComponent<PVZ_buttonToolFriends>();
			button.setFatherWindow(fatherWindow);
			button.nickName.text = PVZ_XML_manager.getLanguageByName("@friends09") + ":" + info.getNickName();
			button.grade.text = PVZ_XML_manager.getLanguageByName("@friends17") + ":" + info.getGrade();
			NGUI_manager.getSpriteName(button.ico, info.getFaceUrl());
			button.buttonAdd.init(info.getID().ToString());
			button.buttonAdd.setFatherWindow(fatherWindow);
			buttonList.Add(button);
		}
		loaded = true;
	}

	public void showAllButton()
	{
		foreach (PVZ_buttonToolFriends button in buttonList)
		{
			button.gameObject.SetActive(true);
		}
	}

	public void hideAllButton()
	{
		foreach (PVZ_buttonToolFriends button in buttonList)
		{
			button.gameObject.SetActive(false);
		}
	}
}

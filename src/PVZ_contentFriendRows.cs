using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A player list of the friends window: one row a player of one of the window's lists, made
/// from the row prefab named after T, with the player's name, grade and face. PVZ_contentFriends
/// and PVZ_contentMyFriends say which list and fill each row's button.
/// </summary>
public abstract class PVZ_contentFriendRows<T> : pvz_monobase where T : PVZ_buttonToolFriendRow
{
	public NGUI_windowBase fatherWindow;

	/// <summary>
	/// Set once init has built the rows.
	/// </summary>
	public bool loaded = false;

	private List<T> buttonList = new List<T>();

	/// <summary>
	/// The father window's list these rows show.
	/// </summary>
	protected abstract List<PVZ_friendInfo> getPlayers();

	/// <summary>
	/// Fills the row's button with its player.
	/// </summary>
	protected abstract void initRow(T button, PVZ_friendInfo info);

	/// <summary>
	/// Replaces the rows with the first count players of the list, rows named "0" + the row
	/// prefab's name, "1" + it... 90 units apart going down.
	/// </summary>
	public void init(int count)
	{
		loaded = false;
		foreach (T old in buttonList)
		{
			NGUITools.Destroy(old.gameObject);
		}
		buttonList.Clear();
		List<PVZ_friendInfo> friends = getPlayers();
		for (int i = 0; i < count; i++)
		{
			PVZ_friendInfo info = friends[i];
			GameObject obj = game_manager.Create_NGUI_Obj(typeof(T).Name);
			obj.transform.parent = transform;
			obj.transform.localPosition = new Vector3(0, i * -90, 0);
			obj.transform.localScale = Vector3.one;
			obj.name = i.ToString() + obj.name;
			T button = obj.GetComponent<T>();
			button.setFatherWindow(fatherWindow);
			button.nickName.text = PVZ_XML_manager.getLanguageByName("@friends09") + ":" + info.getNickName();
			button.grade.text = PVZ_XML_manager.getLanguageByName("@friends17") + ":" + info.getGrade();
			NGUI_manager.getSpriteName(button.ico, info.getFaceUrl());
			initRow(button, info);
			buttonList.Add(button);
		}
		loaded = true;
	}

	public void showAllButton()
	{
		foreach (T button in buttonList)
		{
			button.gameObject.SetActive(true);
		}
	}

	public void hideAllButton()
	{
		foreach (T button in buttonList)
		{
			button.gameObject.SetActive(false);
		}
	}
}

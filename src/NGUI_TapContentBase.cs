using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A row of tab buttons (PVZ_TagbuttonBase, its children). changeTapPage makes one tab the active
/// one: every tab takes the active or normal look, and where a tab names a page window
/// (connectWindowName) the active tab's page is opened and the other pages are hidden.
/// </summary>
public class NGUI_TapContentBase : MonoBehaviour
{
	public List<PVZ_TagbuttonBase> tapButtonList;
	[HideInInspector]
	public PVZ_TagbuttonBase activeButton;
	public string normalImageName = "tap_normal";
	public string activeImageName = "tap_active";
	public Color normalTextColor = Color.white;
	public Color activeTextColor = Color.yellow;

	public void changeTapPage(PVZ_TagbuttonBase button)
	{
		activeButton = button;
		foreach (PVZ_TagbuttonBase each in tapButtonList)
		{
			each.IsActiveTapPage = each == button;
			each.setTapPageState();
			if (!each.IsActiveTapPage && each.tapWindowObj != null)
			{
				each.tapWindowObj.hideWindow();
			}
		}
		if (!string.IsNullOrEmpty(button.connectWindowName))
		{
			GameObject page = NGUI_manager.openWindow(button.connectWindowName, GetWindow());
			if (page != null)
			{
				button.tapWindowObj = page.GetComponent<NGUI_windowBase>();
			}
		}
	}

	/// <summary>
	/// The window that holds the tabs: the nearest window among the parents.
	/// </summary>
	private NGUI_windowBase GetWindow()
	{
		for (Transform t = transform; t != null; t = t.parent)
		{
			NGUI_windowBase window = t.GetComponent<NGUI_windowBase>();
			if (window != null)
			{
				return window;
			}
		}
		return null;
	}
}

/*
 * On click, opens the jewel mine window and asks it to request gate info, then hides the main
 * window and the player title if they exist.
 */
using UnityEngine;

public class PVZ_Button_MainSceenJewelMine : NGUI_buttonBase
{
	public override void DoClickEvent()
	{
		GameObject mineWindow = NGUI_manager.openWindow("PVZ_jewelMineTitle", null);
		if (mineWindow != null)
		{
			mineWindow.GetComponent<PVZ_jewelMineTitle>().RequestGetGateInfo(true);
		}
		if (NGUI_manager.mainWindow != null)
		{
			NGUI_manager.mainWindow.hideWindow();
		}
		if (NGUI_manager.playerTitle != null)
		{
			NGUI_manager.playerTitle.hideWindow();
		}
	}
}

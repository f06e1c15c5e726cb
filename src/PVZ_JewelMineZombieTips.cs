/*
 * Opens a zombie tip window while the attached object is pressed and hides it on release.
 * SetJewelMineZombieTips must run first to store the parent window, the zombie name and two reward
 * lists. ShowTips opens the window only under a parent named PVZ_jewelMineTitle, and passes it
 * this object, the name and both lists through initPanel.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVZ_JewelMineZombieTips : pvz_monobase
{
    private NGUI_windowBase fatherwindow;
    /// <summary>
    /// Both lists are forwarded to the window as given and may be null.
    /// </summary>
    private List<PVZ_JewelMineRewardInfo> zombiesRewardInfor;
    private List<PVZ_JewelMineRewardInfo> zombiesMayRewardInfor;
    private NGUI_windowBase win;
    private string zombineNameInfor;

	public PVZ_JewelMineZombieTips()
	{

    }

    public void SetJewelMineZombieTips(NGUI_windowBase parentWindow, string zombieName, List<PVZ_JewelMineRewardInfo> zombiesRewardInfo, List<PVZ_JewelMineRewardInfo> zombiesMayRewardInfo)
    {
        fatherwindow = parentWindow;
        zombiesRewardInfor = zombiesRewardInfo;
        zombiesMayRewardInfor = zombiesMayRewardInfo;
        zombineNameInfor = zombieName;
    }

    private void OnPress(bool isDown)
    {
        if (isDown)
        {
            ShowTips();
        }
        else
        {
            HideTips();
        }
    }

    private void ShowTips()
    {
        if (fatherwindow.name == "PVZ_jewelMineTitle")
        {
            win = NGUI_manager.openWindow("PVZ_InviteTipsWindow").GetComponent<PVZ_JewelMineZombieTipsWindow>();
            win.SetFatherWindow(fatherwindow);
            (win as PVZ_JewelMineZombieTipsWindow).initPanel(this.gameObject, zombineNameInfor, zombiesRewardInfor, zombiesMayRewardInfor);
        }
    }

    private void HideTips()
    {
        if (win != null)
        {
            win.hideWindow();
        }
    }
}

/*
 * Shows the pass-gate reward tip window while the attached object is pressed and hides it on
 * release. SetJewelMinePassGateRewardTips must run first to store the parent window and the reward
 * list. ShowTips then opens the window only under a parent named PVZ_jewelMineTitle, and hands it
 * this transform and the list through initPanel.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVZ_JewelMinePassGateRewardTips : pvz_monobase
{
    private NGUI_windowBase fatherwindow;
    private List<PVZ_JewelMineRewardInfo> passGateRewardInfor;
    private List<PVZ_JewelMineRewardInfo> zombiesMayRewardInfor;
    private NGUI_windowBase win;

	public PVZ_JewelMinePassGateRewardTips()
	{

    }

    public void SetJewelMinePassGateRewardTips(NGUI_windowBase parentWindow, List<PVZ_JewelMineRewardInfo> passGateRewardInfo)
    {
        fatherwindow = parentWindow;
        passGateRewardInfor = passGateRewardInfo;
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
            win = NGUI_manager.openWindow("PVZ_JewelMinePassGateRewardTipsWindow").GetComponent<PVZ_jewelMinePassGateRewardTipsWindow>();
            win.SetFatherWindow(fatherwindow);
            win.beginPosition = new Vector3(-180, -150, 0);
            // beginPosition is set before initPanel because initPanel copies it into the window's
            // local position, though only when the reward list has entries.
            win.DestroyWhenClose = true;
            (win as PVZ_jewelMinePassGateRewardTipsWindow).initPanel(this.transform, passGateRewardInfor);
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

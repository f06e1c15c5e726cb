/*
 * Shows a help tip window while the attached object is held down and hides it on release.
 * SetJewelMineHelpTipParentWindow must be called before the first press, because ShowTips reads
 * the parent's name. The tip opens only when that parent is named PVZ_jewelMineTitle.
 */
using UnityEngine;

public class PVZ_JewelMineHelpTips : pvz_monobase
{
    private NGUI_windowBase fatherwindow;
    private NGUI_windowBase win;

	public PVZ_JewelMineHelpTips()
	{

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

    public void SetJewelMineHelpTipParentWindow(NGUI_windowBase parentWindow)
    {
        fatherwindow = parentWindow;
    }

    private void ShowTips()
    {
        if (fatherwindow.name == "PVZ_jewelMineTitle")
        {
            win = NGUI_manager.openWindow("PVZ_jewelMineHelpTips").GetComponent<PVZ_JewelMineHelpTipsWindow>();
            win.SetFatherWindow(fatherwindow);
            win.beginPosition = new Vector3(-250, -110, 0);
            win.transform.parent = this.transform;
            win.DestroyWhenClose = true;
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

/*
 * A button that opens a tip window once it has been held down for DOWN_TIME seconds. OnPress
 * starts or ends the hold, and LateUpdate polls the hold time each frame and calls ShowTips.
 * ShowTips opens the tip through NGUI_manager, or reuses one that is still active, and subclasses
 * fill it by overriding InitTips. HideTips closes the tip and clears IsShowTips after the same
 * delay.
 */
using UnityEngine;
using System.Collections;

public class NGUI_ButtonTipsBase : NGUI_buttonBase
{

    /// <summary>
    /// Hold time in seconds before the tip appears; HideTips also waits this long before clearing
    /// IsShowTips.
    /// </summary>
    private float DOWN_TIME = 0.1f;
    [HideInInspector]
    public bool  IsShowTips = false;
    [HideInInspector]
    public NGUI_WindowTipsBase Tips = null;
    public string WindowTipsName = string.Empty;
    private bool Down= false;
    private float  DownTime= 0.0f;

    void LateUpdate()
    {
        // This runs on every frame of a long hold, so ShowTips is called repeatedly and must only
        // open a window when none is active.
        if ((Down) && (Time.time - DownTime > DOWN_TIME)) 
            ShowTips();
    }
    IEnumerator OnPress(bool isDown)
    {
        // While the father window is opening or closing, a press or release only ends the hold
        // and hides the tip.
        if (this.fatherWindow != null && this.fatherWindow.getState() != GUI_state.normal)
        {
            this.Down = false;
            return HideTips();
        }
        // Only a fresh press starts the timer. A release, or a second down while already held,
        // ends the hold and hides the tip.
        if (isDown && !Down)
        {
            this.Down = true;
            this.DownTime = Time.time;
            return null; ;
        }
        this.Down = false;
        return HideTips();

    }

    private void ShowTips()
    {
        // A tip that exists but was deactivated by closing counts as missing, so a new window is
        // opened.
        if (Tips == null ||  Tips.gameObject.activeSelf == false)
        {
            GameObject tip = NGUI_manager.openWindow(WindowTipsName, null);
            if (tip != null)
            {
                this.IsShowTips = true;
                Tips = tip.GetComponent<NGUI_WindowTipsBase>();
                // Closing the tip destroys its object, so the next hold opens a new one instead of
                // reactivating the old one.
                Tips.DestroyWhenClose = true;
                Tips.SetPosition(NGUI_manager.objToUIscaleRootPosition(transform));
                Tips.SetFatherWindow(this.fatherWindow);
                InitTips();
            }
        }
        else
        {
            InitTips();
        }
    }
    private IEnumerator  HideTips()
    {
        if (Tips != null)
        {
            Tips.hideWindow();
        }
        yield return new WaitForSeconds(DOWN_TIME);
        this.IsShowTips = false;
    }
    public virtual void InitTips()
    {
        if (Tips == null)
        {
            pvz_monobase.print("Tips" + WindowTipsName + "not found!!!!!!");
        }
    }

}

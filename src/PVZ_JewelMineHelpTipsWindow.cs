/*
 * Help tip window that, when it begins, scales itself to 0.4 on iPhone players and to 1.2 on every
 * other platform.
 */
using UnityEngine;

public class PVZ_JewelMineHelpTipsWindow : NGUI_windowBase
{
 
	public PVZ_JewelMineHelpTipsWindow()
	{
	}

    protected override void begin()
    {
        base.begin();

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            this.transform.localScale = Vector3.one * 0.4f;
        }
        else
        {
            this.transform.localScale = Vector3.one * 1.2f;
        }
    }
}

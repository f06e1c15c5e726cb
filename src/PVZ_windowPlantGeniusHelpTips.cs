/*
 * Help popup for the plant genius window; on start it moves to the help button's x and y with z
 * set to -100, and a press closes it.
 */
using UnityEngine;

public class PVZ_windowPlantGeniusHelpTips : NGUI_windowBase
{
	
	
	private void OnPress()
	{
		hideWindow();
	}
	
    protected override void begin()
    {
        base.begin();

        NGUI_buttonBase helpButton = PVZ_window_plantGenius.instance.buttonHelp;
        transform.localPosition = new Vector3( helpButton.transform.localPosition.x, helpButton.transform.localPosition.y, -100 );
        
    }
}

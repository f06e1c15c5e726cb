/*
 * Help popup for the gem exchange window. On start it fills its text from a language entry and
 * moves to the help button's x and y, with z set to -100. Pressing it closes it.
 */
using UnityEngine;

public class PVZ_windowGemsChangeHelpTips : NGUI_windowBase
{
	public UILabel description;
	
	
	private void OnPress()
	{
		hideWindow();
	}
	
    protected override void begin()
    {
        base.begin();
        // ExchangeNum1 is the first argument and ExchangeNum the second; the last three are empty.
        description.text = PVZ_XML_manager.getLanguageByName( "@PVZ_WindowGemsChange8", PVZ_WindowGemsChange.ExchangeNum1.ToString(), PVZ_WindowGemsChange.ExchangeNum.ToString(), "", "", "" );
        NGUI_buttonBase helpButton = PVZ_WindowGemsChange.instance.buttonHelp;
        transform.localPosition = new Vector3( helpButton.transform.localPosition.x, helpButton.transform.localPosition.y, -100 );
        
    }
}

/*
 * Shows a tooltip window for a gem slot while it is held down and hides it on release. ShowTips
 * takes tool1 or tool2 from the shared PVZ_WindowGemsChange instance, chosen by this object's
 * name, then opens and fills the tip window. HideTips closes the window that was opened last.
 */
using UnityEngine;

public class PVZ_WindowGemsTipsBehaviour : MonoBehaviour {
	

	public PVZ_Tool_info toolinfo = null;
	
	private PVZ_windowTipsCompound_zhiwujinhua_daoju wintool = null;


	void OnPress( bool isDown )
	{			
		if( isDown )
		{
    		ShowTips();
		}
		else
		{
    		HideTips();
		}
	}
	
	void ShowTips()
	{
		// Any object name other than "tool1" shows tool2.
		if( gameObject.name == "tool1" )
		{
			toolinfo = PVZ_WindowGemsChange.instance.tool1;
		}
		else
		{
			toolinfo = PVZ_WindowGemsChange.instance.tool2;
		}
		
		// An empty slot opens no window, and wintool keeps whatever window was opened before.
		if( toolinfo == null )
		{
			return;
		}
		GameObject tipsWindowObj = NGUI_manager.openWindow("PVZ_windowTipsCompound_zhiwujinhua_daoju", null);
		wintool = tipsWindowObj.GetComponent<PVZ_windowTipsCompound_zhiwujinhua_daoju>();
		wintool.SetFatherWindow( PVZ_WindowGemsChange.instance );
		wintool.initPanel( gameObject, toolinfo );
	}
	
	void HideTips()
	{
		if(  wintool != null )
		{
		    wintool.hideWindow(); 
		}
	}
}

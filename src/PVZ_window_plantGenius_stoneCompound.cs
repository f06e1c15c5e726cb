/*
 * Opens the stone compound content window when this window starts and hides it when this one is
 * destroyed, so the content window's visibility follows this window's lifetime.
 */
using UnityEngine;

public class PVZ_window_plantGenius_stoneCompound : NGUI_windowBase
{
	private NGUI_windowBase contentWindow;

	protected override void begin()
	{
		base.begin();
		
		GameObject contentObj = NGUI_manager.openWindow("PVZ_window_plantGenius_stoneCompound_content", null);
		contentWindow = contentObj.GetComponent<NGUI_windowBase>();
	}

	public override void buttonEventBase(string gameObjName)
		{
			base.buttonEventBase(gameObjName);
		}
		
		public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
		{
			base.Event_NetMessage(netNode, state);
		}
		
	private void OnDestroy(){
		
		contentWindow.hideWindow();
	}
}

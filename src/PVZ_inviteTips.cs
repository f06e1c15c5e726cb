using UnityEngine;

public class PVZ_inviteTips : pvz_monobase
{
	private NGUI_windowBase fatherwindow;

	private PVZ_Tool_info toolinfo;

	private NGUI_windowBase win;

	private int toolCount;

	/// <summary>
	/// Only the first tool sets the icon info; toolCount is the number of tool entries, not an item
	/// amount. A tier with no tools leaves the tip unfilled.
	/// </summary>
	public void SetInviteTips(NGUI_windowBase parentWindow, PVZ_inviteClass invite)
	{
		this.fatherwindow = parentWindow;
		if (invite.tools != null && invite.tools.Count > 0)
		{
			this.toolinfo = PVZ_Tool_manager.getToolInfoByID((int)PVZ_XML_manager.GetValue(invite.tools[0].id));
			this.toolCount = invite.tools.Count;
		}
	}

	private void OnPress(bool isDown)
	{
		if (isDown)
		{
			this.ShowTips();
		}
		else
		{
			this.HideTips();
		}
	}

	private void ShowTips()
	{
		// Tips open only inside the invite window, and at most one is opened per component.
		if (this.fatherwindow.name == "PVZ_inviteWindow" && this.win == null)
		{
			this.win = NGUI_manager.openWindow("PVZ_InviteTipsWindow", null).GetComponent<PVZ_InviteTipsWindow>();
			this.win.SetFatherWindow(this.fatherwindow);
			if (this.toolinfo != null)
			{
				(this.win as PVZ_InviteTipsWindow).initPanel(base.gameObject, this.toolinfo, this.toolCount);
			}
		}
	}

	/// <summary>
	/// The tip destroys itself on close, so the next press opens a new one.
	/// </summary>
	private void HideTips()
	{
		if (this.win != null)
		{
			this.win.hideWindow();
		}
	}
}

/// <summary>
/// Cancel button whose click runs only the base click handling.
/// </summary>
public class PVZ_Window_Invitation_cancelButton : NGUI_buttonBase
{
	public override void DoClickEvent()
	{
		base.DoClickEvent();
	}
}

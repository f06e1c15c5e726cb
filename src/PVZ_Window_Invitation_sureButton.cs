/// <summary>
/// Confirm button whose click runs only the base click handling.
/// </summary>
public class PVZ_Window_Invitation_sureButton : NGUI_buttonBase
{
	public override void DoClickEvent()
	{
		base.DoClickEvent();
	}
}

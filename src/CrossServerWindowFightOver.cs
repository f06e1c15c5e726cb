/*
 * Ends a cross-server fight by showing the winner and loser text. begin places the share button
 * next to the OK button, OK returns to the knockout bracket, and Share opens the share window with
 * type 2.
 */
using UnityEngine;

public class CrossServerWindowFightOver : NGUI_windowBase
{
	public UILabel winnerLabel;

	public UILabel loserLabel;

	public NGUI_buttonBase sure;

	public NGUI_buttonBase share_bt;

	public void InitUI(string winner, string loser)
	{
		this.winnerLabel.text = winner;
		this.loserLabel.text = loser;
	}

	protected override void begin()
	{
		base.begin();
		game_manager.CheckShowShareButton(this.sure.transform, this.share_bt.transform, true);
	}

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		if (gameObjName == "ButtonOK")
		{
			PVZ_battlemanager.retureToCrossServerWindowFinal();
		}
		else if (gameObjName == "ButtonShare")
		{
			PVZ_windowShareMessage.ShowShareMessageWindow(2, string.Empty);
		}
	}
}

/*
 * A button component that holds one dungeon entry's activity state and name, plus the textures,
 * sprite and labels that show it.
 */
using UnityEngine;
using LitJson;
using DungeonsTools;
using Task.Config;

public class ButtonDungeonsItem : NGUI_buttonBase
{
	[HideInInspector]
	public WindowDungeonsChoose.ActiveState ActiveState;
	public string FuBenName;
	public UITexture BackGround1;
	public UITexture BackGround2;
	public UISprite Des;
	public UILabel ChallengeTime;
	public UILabel ChallengeLevel;
}

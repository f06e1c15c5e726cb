/*
 * Shows a player's nickname, grade and rank from a samplePlayerInfo and starts loading the face
 * image from the info's face URL.
 */
using System;
using UnityEngine;

public class PVZ_WindowSamplePlayerInfo : NGUI_windowBase
{
	public UILabel nicknameLabel;

	public UILabel gradeLabel;

	public UILabel rankLabel;

	public UILabel vip_gradeLabel;

	public UITexture faceTexture;

	public samplePlayerInfo playerInfo;

	public void init(samplePlayerInfo info)
	{
		this.playerInfo = info;
		this.nicknameLabel.text = this.playerInfo.nickname;
		this.gradeLabel.text = this.playerInfo.grade;
		this.rankLabel.text = this.playerInfo.rank;
		// Removes every backslash from the URL before the image request, so "a\/b" becomes "a/b".
		string faceUrl = info.face.Replace("\\", string.Empty);
		MonoBehaviour.print(faceUrl);
		PVZ_networkManager.beginImageNode(this.faceTexture, faceUrl);
	}
}

/*
 * Shows one reward item in the cross-server rank reward window, with a tooltip on hold. InitUI
 * fills count, name and icon from a PVZ_Tool_info. A press held for DOWN_TIME seconds asks
 * fatherWin to show the tooltip, and a release hides it after 0.2 seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class CrossServerButtonRankReward : pvz_monobase {

	public const float DOWN_TIME = .1f;

	public UILabel Num;
    public UILabel Name;
    public UITexture ICO;
    public string UseResult;
    public CrossServerWindowRankReward fatherWin;

	public bool down = false;

    public void InitUI(PVZ_Tool_info info, int amount) {
        this.Num.text = "X" + amount.ToString();
        this.Name.text = info.Get_name();
        // The icon texture is loaded by the tool's image id; a failed load leaves mainTexture
        // null.
        this.ICO.mainTexture = Resources.Load("PVZ/texture/tool_ico/"+info.Get_img_id().ToString()) as Texture;
        this.UseResult = info.Get_use_result();
    }

	private IEnumerator OnPress(bool isDown) {

		// Any press made while the parent window is not normal only hides the tips and ends the
		// hold.
		if (fatherWin.getState() != GUI_state.normal) {
			down = false;
			return hideTips();
		}
		if(isDown && !down){
			down = true;
			return tipps();
		}
		else {
			down = false;
			return hideTips();
		}
	}
	
	private IEnumerator tipps(){
		yield return new WaitForSeconds(DOWN_TIME);
        // down is checked again after the wait, so a release during the delay cancels the tooltip.
        if (down) {
            fatherWin.ShowToolTips(this.Name.text, UseResult,this.transform);
        }
	}
	
	/// <summary>
	/// 隐藏tips。
	/// </summary>
	private IEnumerator hideTips(){
		yield return new WaitForSeconds(0.2f);
		fatherWin.HideWindowOrgTips();
	}
}

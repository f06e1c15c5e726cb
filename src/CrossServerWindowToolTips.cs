/*
 * Fills a tooltip with a green name line and a white description line, using NGUI colour tags.
 */
using UnityEngine;

public class CrossServerWindowToolTips : pvz_monobase
{
	public UILabel Name;
	public UILabel Description;
	
	public void InitUI(string name, string UseResult)
	{
		Name.text = "[46EA0C]" + name;
		Description.text = "[FFFFFF]" + UseResult;
	}

}

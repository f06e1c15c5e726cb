/*
 * Pop-up that shows a tool's name, description and count beside an icon. initPanel reparents it
 * next to the icon and stores an offset position, which begin then applies.
 */
using UnityEngine;

public class PVZ_InviteTipsWindow : NGUI_windowBase
{
	public UILabel NameLabel;

	public UILabel DescribeLabel;

	public UILabel CountLabel;

	private Vector3 beginPos;

	protected override void begin()
	{
		base.begin();
		base.transform.localPosition = this.beginPos;
	}

	public void initPanel(GameObject picObj, PVZ_Tool_info toolInfor, int number)
	{
		base.transform.parent = picObj.transform.parent;
		this.beginPos = picObj.transform.localPosition + new Vector3(0f, 50f, -200f);
		this.NameLabel.text = toolInfor.Get_name();
		this.DescribeLabel.text = toolInfor.Get_describe();
		this.CountLabel.text = "x" + number;
	}
}

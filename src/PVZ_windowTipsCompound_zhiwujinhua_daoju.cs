using UnityEngine;

/// <summary>
/// The item tip of the compound windows: the item's name and description, shown while an item is held.
/// </summary>
public class PVZ_windowTipsCompound_zhiwujinhua_daoju : NGUI_windowBase
{
	public UILabel nameLabel;
	public UILabel describeLabel;

	/// <summary>
	/// Fills the tip from the item held at picObj.
	/// </summary>
	public void initPanel(GameObject picObj, PVZ_Tool_info toolInfo)
	{
		nameLabel.text = toolInfo.Get_name();
		describeLabel.text = toolInfo.Get_describe();
	}
}

/*
 * Chapter tooltip: shows the name, the description and the dropped stones in green, plus a red
 * condition list when conditions exist or actived is "3".
 */
using UnityEngine;

public class WindowStoneDungeonsTip : NGUI_WindowTipsBase {

	 public UILabel Name;
	 public UILabel DiaoLuo;
	 public UILabel Description;
	 public UILabel Condition;
	 	string GreenColorCode = "[46EA0C]";
	 	string RedColorCode = "[FF0000]";

	public override void InitUI(object message)
	{
		base.InitUI(message);
		StoneDungeonChapInfoItem item = message as StoneDungeonChapInfoItem;
		Name.text = item.name;
		Description.text = item.desc;
		DiaoLuo.text = PVZ_XML_manager.getLanguageByName("@StoneDungeons10");
		DiaoLuo.text += "\n" + GreenColorCode;
		foreach(string stone in item.stone)
		{
			DiaoLuo.text += "    " + stone + "\n";
		}
		// With actived "3" and no conditions, only the header and colour code are shown.
		if (item.condition.Count == 0 && item.actived != "3")
		{
			Condition.gameObject.SetActive(false);
		}
		else
		{
			Condition.gameObject.SetActive(true);
			Condition.text = PVZ_XML_manager.getLanguageByName("@StoneDungeons11");
			Condition.text += "\n" + RedColorCode;
			foreach(string condition in item.condition)
			{
				Condition.text += "    " + condition + "\n";
			}
		}
	
	}

}

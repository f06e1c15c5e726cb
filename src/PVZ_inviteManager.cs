using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Reads an invite reply's item element into its reward tier.
/// </summary>
public class PVZ_inviteManager
{
	/// <summary>
	/// The item's num and IsReceiveReward attributes, and each tool child's id and amount, e.g.
	/// &lt;item num="3" IsReceiveReward="1"&gt;&lt;tool id="5" amount="2"/&gt;&lt;/item&gt;.
	/// </summary>
	public static void coverAtt(XmlElement element, PVZ_inviteClass invite)
	{
		invite.num = (int)PVZ_XML_manager.GetValue(element.GetAttribute("num"));
		invite.IsReceiveReward = (int)PVZ_XML_manager.GetValue(element.GetAttribute("IsReceiveReward"));
		invite.tools = new List<json_battle_reward_toolinfo>();
		foreach (XmlNode node in element.SelectNodes("tool"))
		{
			XmlElement tool = (XmlElement)node;
			json_battle_reward_toolinfo info = new json_battle_reward_toolinfo();
			info.id = tool.GetAttribute("id");
			info.amount = tool.GetAttribute("amount");
			invite.tools.Add(info);
		}
	}
}

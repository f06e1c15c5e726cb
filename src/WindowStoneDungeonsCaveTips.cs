/*
 * Tooltip for one cave level. It casts the message to StoneCaveInfoItem, marks boss levels with
 * the signal sprite and a red name, then builds three colour-coded text blocks for guaranteed,
 * possible and first-clear rewards, setting the matching icons.
 */
using UnityEngine;

public class WindowStoneDungeonsCaveTips : NGUI_WindowTipsBase {

	 public UISlicedSprite BossSignal;
	 public UILabel DiaoLuoMust;
	 public UILabel DiaoLuoPoss;
	 public UILabel Name;
	 public UILabel RewardFirst;
	 public UITexture RewardMustTexture;
	 public UITexture[] RewardTexture;
	 public UITexture RewardFirstTexture;

	public override void InitUI(object message)
	{
		StoneCaveInfoItem caveInfo = message as StoneCaveInfoItem;
		// Any boss value other than "0" counts as a boss level.
		if (caveInfo.boss == "0")
		{
			BossSignal.gameObject.SetActive(false);
			Name.text = caveInfo.name;
			Name.color = Color.white;
		}
		else
		{
			BossSignal.gameObject.SetActive(true);
			Name.text = caveInfo.name;
			Name.color = Color.red;
		}

		DiaoLuoMust.text = PVZ_XML_manager.getLanguageByName("@StoneDungeons13") + "\n";
		foreach(StoneCaveReward item in caveInfo.reward.must)
		{
			int id = int.Parse(item.id);
			// Each guaranteed reward overwrites this single texture, so the last one's icon is
			// shown while every name is appended to the same line.
			RewardMustTexture.mainTexture = PVZ_Tool_manager.GetIcoByID(id);
			DiaoLuoMust.text += "[46EA0C]      " + PVZ_Tool_manager.getToolInfoByID(id).Get_name() + "x" + item.num;
		}
		DiaoLuoPoss.text = PVZ_XML_manager.getLanguageByName("@StoneDungeons14") + "\n";
		for (int i = 0; i< caveInfo.reward.poss.Count; i++)
		{
			StoneCaveReward item = caveInfo.reward.poss[i];
			int id = int.Parse(item.id);
			// RewardTexture is indexed by position in poss, so it needs at least as many slots as
			// there are possible rewards, or this line throws IndexOutOfRangeException.
			RewardTexture[i].mainTexture = Resources.Load("PVZ/texture/tool_ico/" + PVZ_Tool_manager.getImageID(id).ToString()) as Texture2D;
			DiaoLuoPoss.text += "[46EA0C]      " + PVZ_Tool_manager.getToolInfoByID(id).Get_name() + "x" + item.num;
			// Only the second and third possible rewards get an extra suffix.
			if (i == 1)
			{
				DiaoLuoPoss.text += PVZ_XML_manager.getLanguageByName("@StoneDungeons16");
			}
			else if (i == 2)
			{
				DiaoLuoPoss.text += PVZ_XML_manager.getLanguageByName("@StoneDungeons17");
			}
			DiaoLuoPoss.text += "\n";
		}
		// through_reward "2" hides the first-clear block; any other value shows it.
		if (caveInfo.through_reward == "2")
		{
			RewardFirst.gameObject.SetActive(false);
			RewardFirstTexture.gameObject.SetActive(false);
		}
		else 
		{
			RewardFirst.gameObject.SetActive(true);
			RewardFirstTexture.gameObject.SetActive(true);
			RewardFirst.text = PVZ_XML_manager.getLanguageByName("@StoneDungeons15") + "\n";
			foreach(StoneCaveReward item in caveInfo.reward.through)
			{
				int id = int.Parse(item.id);
				RewardFirst.text += "[46EA0C]      " + PVZ_Tool_manager.getToolInfoByID(id).Get_name() + "x" + item.num + "\n";
				RewardFirstTexture.mainTexture = PVZ_Tool_manager.GetIcoByID(id);
			}
		}
	}
}

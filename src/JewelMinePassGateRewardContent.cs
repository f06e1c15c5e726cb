/*
 * Fills the reward buttons of a paged jewel mine pass gate view. Each button gets its own
 * material, then shows the icon, name and amount of the reward at the same index in the father
 * window's awardList_tool. Both initAllButton and CreateButton copy materials, so setting
 * mainTexture on one button does not change other buttons that share the source material.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class JewelMinePassGateRewardContent : NGUI_contentBase1
{
	public override void initAllButton(GameObject each)
	{
		base.initAllButton(each);
		UITexture texture = each.GetComponent<UITexture>();
		if (texture != null)
		{
			texture.material = new Material(texture.material);
		}
	}

	public override void CreateButton(int index, GameObject page, int buttonIndex)
	{
		base.CreateButton(index, page, buttonIndex);
		// The button is found by child position, so buttonIndex must be within the page's child
		// count.
		GameObject button = page.transform.GetChild(buttonIndex).gameObject;
		if (button != null)
		{
			UITexture icon = button.GetComponentInChildren<UITexture>();
			if (icon != null)
			{
				UnityEngine.Object.Destroy(icon.material);
				icon.material = new Material(icon.material);
				if (this.fatherWindow != null)
				{
					// Assumes fatherWindow is a PVZ_JewelPassGateWindow; any other type leaves
					// rewardList null and throws.
					List<PVZ_JewelMineRewardInfo> rewardList = (this.fatherWindow as PVZ_JewelPassGateWindow).awardList_tool;
					if (rewardList != null)
					{
						// An index past the end of the reward list leaves the button's texture and
						// labels as they were.
						if (rewardList.Count > index)
						{
							PVZ_JewelMineRewardInfo reward = rewardList[index];
							icon.material.mainTexture = (Resources.Load("PVZ/texture/tool_ico/" + PVZ_Tool_manager.getImageID(Convert.ToInt32(reward.id))) as Texture2D);
							UILabel nameLabel = PVZ_jewelMineTitle.Instance.GetNGUIPart<UILabel>(button.transform, "Label");
							if (nameLabel != null)
							{
								PVZ_Tool_info toolInfoByID = PVZ_Tool_manager.getToolInfoByID(Convert.ToInt32(reward.id));
								if (toolInfoByID != null)
								{
									nameLabel.text = toolInfoByID.Get_name();
								}
							}
							UILabel amountLabel = PVZ_jewelMineTitle.Instance.GetNGUIPart<UILabel>(button.transform, "Num");
							if (amountLabel != null)
							{
								// For example, an amount of 5 shows as x5.
								amountLabel.text = "x" + reward.amount;
							}
						}
					}
				}
			}
			else
			{
				Debug.LogError(button.name + " has no texture");
			}
		}
		else
		{
			Debug.LogError(page.name + " has no child index:" + buttonIndex);
		}
	}
}

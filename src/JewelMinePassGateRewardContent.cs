using System;
using System.Collections.Generic;
using UnityEngine;

public class JewelMinePassGateRewardContent : NGUI_contentBase1
{
	/// <summary>
	/// Gives each button its own material so icons set later stay separate.
	/// </summary>
	public override void initAllButton(GameObject each)
	{
		base.initAllButton(each);
		UITexture component = each.GetComponent<UITexture>();
		if (component != null)
		{
			component.material = new Material(component.material);
		}
	}

	/// <summary>
	/// Fills a reward slot with the icon, name and amount of the entry at the same index in the
	/// parent window's list.
	/// </summary>
	public override void CreateButton(int index, GameObject page, int buttonIndex)
	{
		base.CreateButton(index, page, buttonIndex);
		GameObject gameObject = page.transform.GetChild(buttonIndex).gameObject;
		if (gameObject != null)
		{
			UITexture componentInChildren = gameObject.GetComponentInChildren<UITexture>();
			if (componentInChildren != null)
			{
				UnityEngine.Object.Destroy(componentInChildren.material);
				componentInChildren.material = new Material(componentInChildren.material);
				if (this.fatherWindow != null)
				{
					// Assumes fatherWindow is a PVZ_JewelPassGateWindow; any other type leaves
					// list null and throws.
					List<PVZ_JewelMineRewardInfo> list = (this.fatherWindow as PVZ_JewelPassGateWindow).awardList_tool;
					if (list != null)
					{
						// Slots past the end of the list keep the template's look.
						if (list.Count > index)
						{
							PVZ_JewelMineRewardInfo pvz_JewelMineRewardInfo = list[index];
							componentInChildren.material.mainTexture = (Resources.Load("PVZ/texture/tool_ico/" + PVZ_Tool_manager.getImageID(Convert.ToInt32(pvz_JewelMineRewardInfo.id))) as Texture2D);
							UILabel nguipart = PVZ_jewelMineTitle.Instance.GetNGUIPart<UILabel>(gameObject.transform, "Label");
							if (nguipart != null)
							{
								PVZ_Tool_info toolInfoByID = PVZ_Tool_manager.getToolInfoByID(Convert.ToInt32(pvz_JewelMineRewardInfo.id));
								if (toolInfoByID != null)
								{
									nguipart.text = toolInfoByID.Get_name();
								}
							}
							UILabel nguipart2 = PVZ_jewelMineTitle.Instance.GetNGUIPart<UILabel>(gameObject.transform, "Num");
							if (nguipart2 != null)
							{
								nguipart2.text = "x" + pvz_JewelMineRewardInfo.amount;
							}
						}
					}
				}
			}
			else
			{
				Debug.LogError(gameObject.name + " has no texture");
			}
		}
		else
		{
			Debug.LogError(page.name + " has no child index:" + buttonIndex);
		}
	}
}

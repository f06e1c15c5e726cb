/*
 * Drives one talent slot: SetInfo finds the plant's level for the slot's talent, fills the name
 * label, picks the current and next level rows for the tooltip, swaps the level effect and sets
 * the plus button. The plant data and the talent table come from PVZ_window_plantGenius.instance,
 * which must be ready before SetInfo runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlantGeniusProp : MonoBehaviour
{
	public UILabel nameAndLevelLabel;
	public UILabel nextSoulNeedLabel;
	public Transform crossButton;
	private PlantGeniusProperties.PropType mPropType;
	/// <summary>
	/// -1 means no level has been shown yet, so the first SetAnim call always builds an effect.
	/// </summary>
	private int curTalentLevel = -1;
	private int lastTalentLevel = -1;

	//-------tooltip-----------
	private PVZ_windowPlantGeniusPropToolTip toolTip;
	private GameObject effect;
	public PlantGeniusXmlData.Talent curTalent;
	public PlantGeniusXmlData.Level curLevel;
	public PlantGeniusXmlData.Level nextLevel;

	/// <summary>
	/// Returns the talent level found for this slot, or 0 when the plant has no entry for that
	/// talent; the slot is then cleared: no level, label, talent data or effect.
	/// </summary>
	public int SetInfo(PlantGeniusProperties.PropType propType)
	{
		mPropType = propType;

		// Must run before SetAnim and CheckShowCrossButton, since it sets the curTalentLevel that
		// both read.
		int tlevel = SetNameAndLevelLabel();
		SetNextSoulNeedLabel();

		SetAnim(curTalentLevel.ToString());
		CheckShowCrossButton();

		return tlevel;
	}

	private void SetNextSoulNeedLabel()
	{
		nextSoulNeedLabel.text = string.Empty;
	}

	private int SetNameAndLevelLabel()
	{
		int tlevel = 0;
		curTalentLevel = 0;
		curTalent = null;
		curLevel = null;
		nextLevel = null;
		nameAndLevelLabel.text = string.Empty;
		List<SoulTalentCtr.Tal> talents = PVZ_window_plantGenius.instance.data.plantInfo.soulTalent.tals;
		// Only PropType values 0 to 8 have an id in typeVsId.
		string talentID = PlantGeniusProperties.typeVsId[(int)mPropType];
		PlantGeniusXmlData.Talent[] talentsData = PVZ_window_plantGenius.instance.data.root.talents.talent.ToArray();
		
		foreach(var talent in talents)
		{
			if(talent.id == talentID)
			{
				// Levels arrive as strings in SoulTalentCtr.Tal and are parsed here; the label
				// only gets text if the talent table also has this id.
				tlevel = int.Parse(talent.level);

				foreach(var talentData in talentsData)
				{
					if(talentData.id == talentID)
					{
						curTalent = talentData;

						curTalentLevel = tlevel;
						nameAndLevelLabel.text = "Lv." + tlevel + " " + talentData.name;
						nameAndLevelLabel.color = PVZ_organisms_manager.GetTalentSoulColor(curTalentLevel);
						SetTooltipInfo(talentData, tlevel);
						break;
					}
				}
				break;
			}
		}

		return tlevel;
	}

	/** 计算当前等级 与下一级等级的属性数据。 */
	private void SetTooltipInfo(PlantGeniusXmlData.Talent talent, int tLevel)
	{
		curLevel = null;
		nextLevel = null;

		PlantGeniusXmlData.Level[] levels = talent.level.ToArray();

		for(int i=0; i<levels.Length; ++i)
		{
			if(int.Parse(levels[i].grade) == tLevel)
			{
				curLevel = levels[i];
				break;
			}
		}

		// 只有 0级时才会这样
		if(curLevel == null)
		{
			// No row has grade tLevel, so the first row in table order is offered as the next
			// level.
			nextLevel = levels[0];
			return;
		}

		// Keeps the lowest grade above tLevel; e.g. grades 1, 2, 3 with tLevel 2 give next level
		// 3, while tLevel 3 leaves nextLevel null.
		for(int i=0; i<levels.Length; ++i)
		{
			if(int.Parse(levels[i].grade) > tLevel)
			{
				if(nextLevel == null)
				{
					nextLevel = levels[i];
				}
				else
				{
					// 取下一个最最接近的等级
					if(int.Parse(levels[i].grade) < int.Parse(nextLevel.grade))
					{
						nextLevel = levels[i];
					}
				}
			}

			if(curLevel != null && nextLevel != null)
			{
				if(int.Parse(nextLevel.grade) < int.Parse(curLevel.grade))
				{
					nextLevel = null;
				}
			}
		}
	}

	private void SetAnim(string lv)
	{
		// An unchanged level keeps the existing effect.
		if(lastTalentLevel == curTalentLevel)
		{
			return;
		}

		lastTalentLevel = curTalentLevel;

		if(effect != null)
		{
			Destroy(effect);
		}

		if(lv == "0")
		{
			if(effect != null)
			{
				Destroy(effect);
			}
			return;
		}

		string effectPath = "PVZ/effect/Tianfu_effect/Effect_TianFuQiu/Effect_TianFuQiu_";
		// The effect is loaded by level suffix, e.g. level 4 loads Effect_TianFuQiu_4, and placed
		// under the slot's parent at z -20.
		effect = game_manager.CreateEffect(effectPath + lv);
		effect.transform.parent = transform.parent;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = new Vector3(0f, 0f, -20f);
	}

	/** 打开tooltip */
	private void OnPress(bool show)
	{
		if(show)
		{
			// A tooltip is only created while no reference is held; releasing the press hides it.
			if(toolTip == null)
			{
				GameObject toolTipGo = NGUI_manager.openWindow("PVZ_windowPlantGeniusPropToolTip", null);
				toolTip = toolTipGo.GetComponent<PVZ_windowPlantGeniusPropToolTip>();
				toolTip.initPanel(gameObject, mPropType, curTalent, curLevel, nextLevel);			
			}
		}
		else
		{
			if(toolTip != null )
			{
				toolTip.hideWindow();
			}
		}
	}

	// 设置加号按钮的可见性
	private void CheckShowCrossButton()
	{
		// Level 10 hides the plus button by scaling it to zero; any other level shows it.
		if(curTalentLevel == 10)
		{
			crossButton.localScale = Vector3.zero;
		}
		else
		{
			if(crossButton.localScale != Vector3.one)
			{
				crossButton.localScale = Vector3.one;
			}
		}
	}
}

/*
 * Fills the soul-level tooltip from state held by the open PVZ_window_plantGenius instance: its
 * parsed XML root and the selected plant's soul level. initPanel finds the soul entry matching
 * that level and the entry with the smallest higher level. It then writes current bonuses, next
 * bonuses and the next level's talent requirements into three labels. getFormatPropsString turns a
 * bonus list into fixed-order lines, and getSoulNeed lists required talents. begin moves the
 * tooltip to the start position set in initPanel.
 */
using UnityEngine;

public class PVZ_windowPlantGeniusToolTip : NGUI_windowBase
{
	public PlantGeniusTooltipLevelDisplay toolTipLevelDisplay;
	public UILabel LableContent,lableContent1,lableContent2;
	private Vector3 beginPos;
	protected override void begin()
	{
		base.begin();
		transform.localPosition=beginPos;
	}
	public void initPanel(GameObject picObj)
	{
		transform.parent=picObj.transform.parent;
		beginPos=Vector3.zero;
		PlantGeniusXmlData.Root talentXml=PVZ_window_plantGenius.instance.data.root;
		toolTipLevelDisplay.SetLevel();

		PlantGeniusXmlData.Soul[] allSouls=talentXml.souls.soul.ToArray();
		
		PlantGeniusXmlData.Soul curSoul=null;
		foreach(PlantGeniusXmlData.Soul soul in allSouls)
		{
			// A soul's level is the part of its id after the first '_', so an id "x_3" gives level
			// 3. An id without '_' throws.
			string[] idParts=soul.id.Split(new char[]{'_'});
			int level=int.Parse(idParts[1]);
			// When no entry matches the plant's level, for example level 0 with no level-0 entry,
			// curSoul stays null and zeros are shown.
			if(level==int.Parse(PVZ_window_plantGenius.instance.data.plantInfo.soulTalent.soul))
			{
				curSoul=soul;
				break;
			}
		}
		
		PlantGeniusXmlData.Soul nextSoul=null;
		// Keeps the smallest level above the current one whatever the list order. With entries 3,
		// 2, 4 and current level 1, nextSoul ends on level 2.
		foreach(PlantGeniusXmlData.Soul soul in allSouls)
		{
			string[] idParts=soul.id.Split(new char[]{'_'});
			int level=int.Parse(idParts[1]);
			if(level>int.Parse(PVZ_window_plantGenius.instance.data.plantInfo.soulTalent.soul))
			{
				if(nextSoul==null)
				{
					nextSoul=soul;
				}
				else
				{
					int nextS_level=int.Parse(nextSoul.id.Split(new char[]{'_'})[1]);
					if(level<nextS_level)
					{
						nextSoul=soul;
					}
				}
			}
		}
		if(nextSoul!=null&&int.Parse(nextSoul.id.Split(new char[]{'_'})[1])<=int.Parse(PVZ_window_plantGenius.instance.data.plantInfo.soulTalent.soul))
		{
			nextSoul=null;
		}

		string curLvGrowStr= PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius34")+"\n";
		if(curSoul!=null)
		{
			PlantGeniusXmlData.Prop[] SoulProps=curSoul.add_prop.prop.ToArray();
			LableContent.text= curLvGrowStr+getFormatPropsString(SoulProps);
		}
		else
		{
			LableContent.text=curLvGrowStr+ getFormatPropsString(null);
		}
		
		// At the top soul level nextSoul is null, and the next-soul labels are emptied.
		if(nextSoul!=null)
		{
			PlantGeniusXmlData.Prop[] SoulProps=nextSoul.add_prop.prop.ToArray();
			lableContent1.text=PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius9")+"\n"+getFormatPropsString(SoulProps);
			lableContent2.text= getSoulNeed(nextSoul);
		}
		else
		{
			lableContent1.text=string.Empty;
			lableContent2.text=string.Empty;
		}

	}

	/// <summary>
	/// Gets the format props string.
	/// </summary>
	/// <returns>The format props string.</returns>
	private string getFormatPropsString(PlantGeniusXmlData.Prop[] props)
	{
		// Output order follows addTypes, not props, and each name maps by index to its language
		// key. Only the first matching prop is used, and names absent from props add no line. A
		// null array gives all seven lines at 0%. Padding is longest for hp and shortest for the
		// last two names.
		string showS=string.Empty;
		string[] addTypes=new string[]{"hp","precision","speed","attack","miss",
			"extra_injure","miss_injure"};
		string[] showTypes=new string[]{"@PVZ_window_plantGenius2","@PVZ_window_plantGenius3",
			"@PVZ_window_plantGenius4","@PVZ_window_plantGenius5",
			"@PVZ_window_plantGenius6","@PVZ_window_plantGenius7",
			"@PVZ_window_plantGenius8"};
		
		for(int i=0;i<addTypes.Length;i++)
		{
			string addType=addTypes[i];
			string wrap="\n";
			string spaceLong="         ";
			string spaceShort="  ";
			string spaceHp="            ";
			if(props!=null)
			{
				foreach(PlantGeniusXmlData.Prop p in props)
				{
					if(p.name==addType)
					{
						if(i==0)
							showS+=PVZ_XML_manager.getLanguageByName(showTypes[i])+spaceHp+p.value+"%"+wrap;
						else if(i!=addTypes.Length-1
						        &&i!=addTypes.Length-2)
							showS+=PVZ_XML_manager.getLanguageByName(showTypes[i])+spaceLong+p.value+"%"+wrap;
						else
							showS+=PVZ_XML_manager.getLanguageByName(showTypes[i])+spaceShort+p.value+"%"+wrap;
						break;
					}
				}
			}
			else
			{
				if(i==0)
					showS+=PVZ_XML_manager.getLanguageByName(showTypes[i])+spaceHp+ "0%"+wrap;
				else if(i!=addTypes.Length-1
				        &&i!=addTypes.Length-2)
					showS+=PVZ_XML_manager.getLanguageByName(showTypes[i])+spaceLong+"0%"+wrap;
				else
					showS+=PVZ_XML_manager.getLanguageByName(showTypes[i])+spaceShort+"0%"+wrap;
			}
		}
		return showS;
	}

	/// <summary>
	/// Requirements whose talent id is not in the XML talent list are skipped and not counted.
	/// Every third listed one ends its row with a newline and the others are followed by spaces.
	/// Four needs give three on the first row and one, with trailing spaces, on the second.
	/// </summary>
	private string getSoulNeed(PlantGeniusXmlData.Soul soul)
	{
		string mStr=string.Empty;
		PlantGeniusXmlData.Tal[] needs=soul.tals.tals.ToArray();
		
		PlantGeniusXmlData.Talent[] allTalent=PVZ_window_plantGenius.instance.data.root.talents.talent.ToArray();
		int counter=0;
		foreach(PlantGeniusXmlData.Tal need in needs)
		{
			string talentId=need.id;
			string needLevel=need.level;
			foreach(PlantGeniusXmlData.Talent talent in allTalent)
			{
				if(talent.id==talentId)
				{
					counter++;
					string singleTal=talent.name+":Lv."+needLevel;
					mStr+=(singleTal);
					if(counter%3==0)
					{
						mStr+="\n";
					}
					else
					{
						mStr+="            ";
					}
					break;
				}
			}
		}
		return mStr;
	}

}

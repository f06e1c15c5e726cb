/*
 * Builds a plant's soul and talent data from one XML element: the attributes of tal_add and
 * soul_add, the tals/tal list and the soul text, all kept as strings for callers to parse.
 */
using System.Xml;
using System.Collections.Generic;

public class SoulTalentCtr
{
	public string soul;//花灵等级
	public string tal_hp;//天赋血量
	public string tal_miss;//天赋闪避
	public string tal_attack;//天赋攻击
	public string tal_precision;//天赋命中
	public string tal_speed;//天赋速度
	public string soul_hp;//花灵血量
	public string soul_miss;//花灵闪避
	public string soul_attack;//花灵攻击
	public string soul_precision;//花灵命中
	public string soul_speed;//花灵花速度
	public List<Tal> tals;
	
	/// <summary>
	/// The list is created here, so a plant with no tals/tal entries still yields an empty list.
	/// </summary>
	public SoulTalentCtr(){
		tals = new List<Tal>();
	}
	
	public static SoulTalentCtr Instantiate(XmlElement itemXml)
	{
		SoulTalentCtr soulTalent = new SoulTalentCtr ();
		
		// Both tal_add and soul_add children must be present, since their attributes are read
		// without a null check.
		XmlElement talE = itemXml.SelectSingleNode ("tal_add") as XmlElement;
		XmlElement soulE = itemXml.SelectSingleNode("soul_add") as XmlElement;
		
		soulTalent.tal_hp = talE.GetAttribute ("hp");
		soulTalent.tal_miss = talE.GetAttribute ("miss");
		soulTalent.tal_attack = talE.GetAttribute ("attack");
		soulTalent.tal_precision = talE.GetAttribute ("precision");
		soulTalent.tal_speed = talE.GetAttribute ("speed");
		
		soulTalent.soul_hp = soulE.GetAttribute ("hp");
		soulTalent.soul_miss = soulE.GetAttribute ("miss");
		soulTalent.soul_attack = soulE.GetAttribute ("attack");
		soulTalent.soul_precision = soulE.GetAttribute ("precision");
		soulTalent.soul_speed = soulE.GetAttribute ("speed");
		
		XmlNodeList talList = itemXml.SelectNodes ("tals/tal");
		
		for(int i = 0; i < talList.Count; ++i)
		{
			XmlElement talXml = talList[i] as XmlElement;
			
			Tal tal = new Tal();
			tal.id = talXml.GetAttribute("id");
			tal.level = talXml.GetAttribute("level");
			
			soulTalent.tals.Add(tal);
		}
		
		// The soul element's text is the level that PlantGeniusTooltipLevelDisplay parses as an
		// integer.
		soulTalent.soul = itemXml.SelectSingleNode ("soul").InnerText;
		
		return soulTalent;
	}
	
	
	public class Tal
	{
		public string id;//天赋id
		public string level;//天赋等级
	}
}

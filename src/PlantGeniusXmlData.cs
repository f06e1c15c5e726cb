/*
 * Turns talent XML into plain objects and reads gem exchange settings. GetData loads talent.xml
 * when no document is given, builds the objects through XmlData and keeps the result in the static
 * root. XmlData walks /root/talents/talent and /root/souls/soul, copying each attribute as a
 * string. SetGemsExchangeNum reads the static gemexchangexml, which must be loaded before it is
 * called, into PVZ_WindowGemsChange.
 */
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

public class PlantGeniusXmlData
{
	public static XmlDocument gemexchangexml;
	
	
	public static void SetGemsExchangeNum(){
		XmlNode xn = gemexchangexml.SelectSingleNode ("root/gemexchanges");
		XmlNodeList xnl = xn.SelectNodes ("item");
		
			// The second item's cost_num goes to ExchangeNum and the first item's to ExchangeNum1;
			// the loop then needs at least ten items to fill costMoney.
			PVZ_WindowGemsChange.ExchangeNum = (int)PVZ_XML_manager.GetValue("cost_num",(XmlElement)xnl.Item(1));
			
			
			PVZ_WindowGemsChange.ExchangeNum1 = (int)PVZ_XML_manager.GetValue("cost_num",(XmlElement)xnl.Item(0));
			
			for(int i = 0;i<10;i++){
				PVZ_WindowGemsChange.costMoney[i] = (int)PVZ_XML_manager.GetValue("cost_money",(XmlElement)xnl.Item(i));
			}	
	}
	
	private static Root root = null;
	public static Root GetData(XmlDocument xdoc)
	{
		if(xdoc == null)
		{
			xdoc = new XmlDocument();
			xdoc.Load(PVZ_XML_manager.ReturnOS_Path("/talent.xml"));
		}
		
		PlantGeniusXmlData gXd = new PlantGeniusXmlData();
		// The document is passed as text and parsed again by XmlData, so the Root is built from a
		// fresh copy; each call replaces the static root.
		root = gXd.XmlData(xdoc.OuterXml);
		return root;
	}
	private string xml;
	//将XML转化成对象
	public Root XmlData(string xmlString)
	{
		xml = xmlString;
		Root root = new Root();
		Talents talents = new Talents ();
		talents.talent = new List<Talent>();
		XmlDocument xxml = new XmlDocument ();
		xxml.LoadXml (xml);
		XmlNodeList new_talent_list = xxml.SelectNodes("/root/talents/talent") ;
		for(int i=0;i<new_talent_list.Count;i++){
			
			XmlElement new_talentXml = new_talent_list[i] as XmlElement;
			Talent new_talent = new Talent ();
			new_talent.id = new_talentXml.GetAttribute("id");
			new_talent.name = new_talentXml.GetAttribute("name");
			new_talent.describe_a = new_talentXml.GetAttribute("describe_a");
			new_talent.describe_b = new_talentXml.GetAttribute("describe_b");
			
			
			// Levels are stored in document order; PlantGeniusProp relies on that order when no
			// row matches a plant's level.
			new_talent.level = new List<Level>();
		
			XmlNodeList levelList = new_talentXml.SelectNodes("level");
			for(int j = 0;j<levelList.Count;j++){
				XmlElement levelXml = levelList[j] as XmlElement;
				
				Level level = new Level ();
				level.grade = levelXml.GetAttribute("grade");
				level.user_grade = levelXml.GetAttribute ("user_grade");
				level.org_grade = levelXml.GetAttribute("org_grade");
				level.possi = levelXml.GetAttribute("possi");
				level.num = levelXml.GetAttribute("num");
				level.describe = levelXml.GetAttribute("describe");
				
				// Only the first tools/tool element of a level is read, and one must exist for its
				// attributes to be copied.
				XmlElement toolsXml = levelXml.SelectSingleNode("tools/tool") as XmlElement;
					
					
					level.tools = new Toolsss();
					level.tools.tool = new Toolss();
					level.tools.tool.id = toolsXml.GetAttribute("id");
					level.tools.tool.num = toolsXml.GetAttribute("num");
				
				
				new_talent.level.Add(level);
			}
			talents.talent.Add(new_talent);
		}
		root.talents = talents;
		
		// Souls are read the same way; a soul without tals or add_prop children gets empty lists,
		// not null.
		XmlNodeList soulsList = xxml.SelectNodes("/root/souls/soul");
		Souls souls = new Souls();
		List<Soul> soultList = new List<Soul>();
		for(int i = 0;i<soulsList.Count;i++){
			XmlElement souslXml = soulsList[i] as XmlElement;
			Soul soul = new Soul();
			
				soul.id = souslXml.GetAttribute("id");
				soul.tals = new Tals();
				soul.tals.tals = new List<Tal>();
				
				XmlNodeList talsList = souslXml.SelectNodes("tals/tal");
				for(int j = 0;j<talsList.Count;j++){
					XmlElement talXml = talsList[j] as XmlElement;
					Tal tal = new Tal();
					tal.id = talXml.GetAttribute("id");
					tal.level = talXml.GetAttribute("level");
					soul.tals.tals.Add(tal);
				}
				
				soul.add_prop = new Add_prop();
				soul.add_prop.prop = new List<Prop>();
				XmlNodeList propList = souslXml.SelectNodes("add_prop/prop");
				for(int j = 0;j<propList.Count;j++){
					XmlElement propXml = propList[j] as XmlElement;
					Prop prop = new Prop();
					prop.name = propXml.GetAttribute("name");
					// The prop value is read from the attribute named vaule.
					prop.value = propXml.GetAttribute("vaule");
					soul.add_prop.prop.Add(prop);
				}
			
			
			
			soultList.Add(soul);
		}
		souls.soul = soultList;
		
		root.souls = souls;
		return root;
	}
	/// <summary>
	/// XmlData fills talents and souls; response is left unset.
	/// </summary>
	public class Root
	{
		public Response response;
		public Talents talents;
		public Souls souls;
	}
	
	public class Talents
	{
		public List<Talent> talent;
	}
	
	public class Talent
	{
		public string id;
		public string name;
		public string describe_a;
		public string describe_b; 
		
		public List<Level> level;
	}
	
	
	
	/// <summary>
	/// Every field holds the raw attribute text; callers such as PlantGeniusProp parse grade with
	/// int.Parse.
	/// </summary>
	public class Level
	{
		public string grade;
		public string org_grade;
		public string user_grade;
		public string possi;
		public string num;
		public string describe;
		
		public Toolsss tools;
	}
	
	/// <summary>
	/// Holds the one tool read for a level, as id and num strings.
	/// </summary>
	public class Toolsss{
		public Toolss tool;
	}
	
	public class Toolss
	{
		public string id;
		public string num;
	}
	
	
	
	public class Response
	{
		public Status status;
	}
	
	public class Status
	{
		public string success;
	}
	
	
	public class Souls
	{
		public List<Soul> soul;
	}
	
	/// <summary>
	/// One soul entry: its id, the talent levels it lists and its added properties.
	/// </summary>
	public class Soul
	{
		public string id;
		public Tals tals;
		public Add_prop add_prop;
	}
	
	public class Tals
	{
		public List<Tal> tals;
	}
	
	public class Tal
	{
		public string id;
		public string level;
	}
	
	public class Add_prop
	{
		public List<Prop> prop;
	}
	
	public class Prop
	{
		public string name;
		public string value;
	}

}

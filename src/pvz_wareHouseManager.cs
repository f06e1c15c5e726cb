using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The player's warehouse: the plants and items held, the number of plant places and which plants
/// stand in the arena and the territory. It is loaded from the warehouse reply (request 14,
/// /pvz/index.php/Warehouse/index), an XML document:
/// warehouse[organism_grid]/tools/item[id,amount], warehouse/organisms/item[id,pid,gr,hp,hm,at,pr,
/// mi,sp,qu,im,fight,ex,emi,ema,gi] with tal_add, soul_add, tals and soul, warehouse/arena and
/// warehouse/territory (plant ids, comma separated).
/// </summary>
public class pvz_wareHouseManager
{
    public static List<int> InArenaOrgList = new List<int>();
    public static List<int> InTerritoryOrgList = new List<int>();
    private static List<PVZ_Tool_info> toolList = new List<PVZ_Tool_info>();
    private static List<PVZ_organisms_info> orgList = new List<PVZ_organisms_info>();
    private static int storage_org_num;
    private static XmlDocument wareHouseXML;

    /// <summary>
    /// Asks for the warehouse (request 14); the window's Event_NetMessage gets the reply and
    /// hands it to updateWareHouse.
    /// </summary>
    public static void SendupdateWareHouseRequie(NGUI_windowBase window)
    {
        PVZ_networkManager.CleanNetNodeList();
        PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNodeFromXML(window, 14));
        PVZ_networkManager.beginNetNodeList();
    }

    /// <summary>
    /// Holds nothing, until the next warehouse reply.
    /// </summary>
    public static void Clear()
    {
        toolList = new List<PVZ_Tool_info>();
        orgList = new List<PVZ_organisms_info>();
        InArenaOrgList = new List<int>();
        InTerritoryOrgList = new List<int>();
        storage_org_num = 0;
        wareHouseXML = null;
    }

    /// <summary>
    /// Reads the warehouse reply; a refused or unreadable reply keeps what was held.
    /// </summary>
    public static void updateWareHouse(PVZ_netNode_ctrl netNode)
    {
        if (netNode.netNode == null || !string.IsNullOrEmpty(netNode.netNode.error))
        {
            return;
        }
        updateWareHouse(netNode.netNode.text);
    }

    public static void updateWareHouse(string text)
    {
        XmlDocument doc = PVZ_XML_manager.LoadFileFormString(text);
        if (doc == null)
        {
            return;
        }
        XmlElement wareHouse = doc.DocumentElement.SelectSingleNode("//warehouse") as XmlElement;
        if (wareHouse == null)
        {
            return;
        }
        wareHouseXML = doc;
        toolList = new List<PVZ_Tool_info>();
        foreach (XmlElement item in wareHouse.SelectNodes("tools/item"))
        {
            PVZ_Tool_info tool = PVZ_Tool_manager.getToolInfoByID(int.Parse(item.GetAttribute("id")));
            if (tool != null)
            {
                tool.Set_amount((int)PVZ_XML_manager.GetValue(item.GetAttribute("amount")));
                toolList.Add(tool);
            }
        }
        orgList = getAllOrgfromWareHouseXML(true);
        storage_org_num = (int)PVZ_XML_manager.GetValue(wareHouse.GetAttribute("organism_grid"));
        InArenaOrgList = ReadIds(wareHouse.SelectSingleNode("arena"));
        InTerritoryOrgList = ReadIds(wareHouse.SelectSingleNode("territory"));
    }

    private static List<int> ReadIds(XmlNode node)
    {
        List<int> ids = new List<int>();
        if (node != null)
        {
            foreach (string id in node.InnerText.Split(','))
            {
                if (id.Trim().Length > 0)
                {
                    ids.Add((int)PVZ_XML_manager.GetValue(id.Trim()));
                }
            }
        }
        return ids;
    }

    /// <summary>
    /// The plants of the last warehouse reply, each a new object (with its soul and talents when
    /// withSoulTalent); the list is empty before any reply.
    /// </summary>
    public static List<PVZ_organisms_info> getAllOrgfromWareHouseXML(bool withSoulTalent)
    {
        List<PVZ_organisms_info> plants = new List<PVZ_organisms_info>();
        if (wareHouseXML == null)
        {
            return plants;
        }
        foreach (XmlElement item in wareHouseXML.SelectNodes("//warehouse/organisms/item"))
        {
            PVZ_organisms_info org = PVZ_organisms_manager.getOrgInfoByID((int)PVZ_XML_manager.GetValue(item.GetAttribute("pid")));
            if (org == null)
            {
                continue;
            }
            org.Set_id((int)PVZ_XML_manager.GetValue(item.GetAttribute("id")));
            org.Set_Grade((int)PVZ_XML_manager.GetValue(item.GetAttribute("gr")));
            org.Set_Hp(PVZ_XML_manager.GetValue_Decimal(item.GetAttribute("hp")));
            org.Set_Hp_max(PVZ_XML_manager.GetValue_Decimal(item.GetAttribute("hm")));
            org.Set_Attack(PVZ_XML_manager.GetValue_Decimal(item.GetAttribute("at")));
            org.Set_Precision(PVZ_XML_manager.GetValue_Decimal(item.GetAttribute("pr")));
            org.Set_Miss(PVZ_XML_manager.GetValue_Decimal(item.GetAttribute("mi")));
            org.Set_Speed(PVZ_XML_manager.GetValue_Decimal(item.GetAttribute("sp")));
            org.Set_pullulation((int)PVZ_XML_manager.GetValue(item.GetAttribute("im")));
            org.Set_power(PVZ_XML_manager.GetValue_Decimal(item.GetAttribute("fight")));
            org.Set_exp(PVZ_XML_manager.GetValue_Decimal(item.GetAttribute("ex")));
            org.Set_exp_min(PVZ_XML_manager.GetValue_Decimal(item.GetAttribute("emi")));
            org.Set_exp_max(PVZ_XML_manager.GetValue_Decimal(item.GetAttribute("ema")));
            org.Set_gardenID((int)PVZ_XML_manager.GetValue(item.GetAttribute("gi")));
            if (item.HasAttribute("qu"))
            {
                org.Set_quality_name(item.GetAttribute("qu"));
            }
            if (withSoulTalent && item.SelectSingleNode("soul") != null)
            {
                org.soulTalent = SoulTalentCtr.Instantiate(item);
            }
            plants.Add(org);
        }
        return plants;
    }

    public static List<PVZ_organisms_info> getOrgList()
    {
        return orgList;
    }

    public static List<PVZ_Tool_info> getToolList()
    {
        return toolList;
    }

    /// <summary>
    /// How many plant places the warehouse has.
    /// </summary>
    public static int getStorage_org_num()
    {
        return storage_org_num;
    }

    /// <summary>
    /// The held item of that id, or null when none is held.
    /// </summary>
    public static PVZ_Tool_info getToolByIDfromToolWareHouseList(int id)
    {
        foreach (PVZ_Tool_info tool in toolList)
        {
            if (tool.Get_id() == id)
            {
                return tool;
            }
        }
        return null;
    }

    /// <summary>
    /// Adds that many of the item; an item not held yet is added from the item data.
    /// </summary>
    public static void addTool(int id, int amount)
    {
        PVZ_Tool_info tool = getToolByIDfromToolWareHouseList(id);
        if (tool != null)
        {
            tool.Set_amount(tool.Get_amount() + amount);
            return;
        }
        tool = PVZ_Tool_manager.getToolInfoByID(id);
        if (tool != null)
        {
            tool.Set_amount(amount);
            toolList.Add(tool);
        }
    }

    /// <summary>
    /// Adds items found or made (an exchange's result) as addTool does.
    /// </summary>
    public static void addFindTool(int id, int amount)
    {
        addTool(id, amount);
    }

    /// <summary>
    /// Takes that many of the item away; an item down to none leaves the list.
    /// </summary>
    public static void RemoveToolInfoFromToolWareHouseList(PVZ_Tool_info tool, int amount)
    {
        if (tool == null)
        {
            return;
        }
        PVZ_Tool_info held = getToolByIDfromToolWareHouseList(tool.Get_id());
        if (held == null)
        {
            return;
        }
        held.Set_amount(held.Get_amount() - amount);
        if (held.Get_amount() <= 0)
        {
            toolList.Remove(held);
        }
    }

    public static void SortToolsById()
    {
        toolList.Sort((a, b) => a.Get_id().CompareTo(b.Get_id()));
    }
}

using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The item data, read once from Resources/xml/tools: each item's id, picture, name, type,
/// description and use text.
/// </summary>
public class PVZ_Tool_manager
{
    private static Dictionary<int, PVZ_Tool_info> tools;

    private static Dictionary<int, PVZ_Tool_info> Tools
    {
        get
        {
            if (tools == null)
            {
                tools = new Dictionary<int, PVZ_Tool_info>();
                XmlDocument doc = PVZ_XML_manager.LoadFileFormResources("xml/tools");
                foreach (XmlElement tool in doc.DocumentElement.SelectNodes("tool"))
                {
                    int id = int.Parse(tool.GetAttribute("id"));
                    string img = tool.GetAttribute("img_id");
                    string type = tool.GetAttribute("type");
                    tools[id] = new PVZ_Tool_info(id,
                        string.IsNullOrEmpty(img) ? id : int.Parse(img),
                        tool.GetAttribute("name"),
                        string.IsNullOrEmpty(type) ? 0 : int.Parse(type),
                        tool.GetAttribute("type_name"),
                        tool.GetAttribute("describe"),
                        tool.GetAttribute("use_result"));
                }
            }
            return tools;
        }
    }

    /// <summary>
    /// A fresh copy of the item's data (amount 0), or null for an id the data does not hold.
    /// </summary>
    public static PVZ_Tool_info getToolInfoByID(int id)
    {
        PVZ_Tool_info info;
        if (!Tools.TryGetValue(id, out info))
        {
            return null;
        }
        return info.Copy();
    }

    /// <summary>
    /// The item's picture id; an unknown item shows its own id.
    /// </summary>
    public static int getImageID(int id)
    {
        PVZ_Tool_info info;
        return Tools.TryGetValue(id, out info) ? info.Get_img_id() : id;
    }

    public static Texture2D GetIcoByImgID(int imgID)
    {
        return Resources.Load("PVZ/texture/tool_ico/" + imgID) as Texture2D;
    }

    public static Texture2D GetIcoByID(int id)
    {
        return GetIcoByImgID(getImageID(id));
    }
}

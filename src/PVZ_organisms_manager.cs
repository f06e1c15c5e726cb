using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The plant data, read once from Resources/xml/organisms: each kind's picture, name, attribute,
/// size and quality, the attribute names and the qualities in rising order with their colour and
/// badge sprite.
/// </summary>
public class PVZ_organisms_manager
{
    private static Dictionary<int, PVZ_organisms_info> organisms;
    private static Dictionary<int, string> attributes;
    private static List<string> qualityNames;
    private static List<Color> qualityColors;
    private static List<string> qualityImages;

    private static void Load()
    {
        if (organisms != null)
        {
            return;
        }
        organisms = new Dictionary<int, PVZ_organisms_info>();
        attributes = new Dictionary<int, string>();
        qualityNames = new List<string>();
        qualityColors = new List<Color>();
        qualityImages = new List<string>();
        XmlDocument doc = PVZ_XML_manager.LoadFileFormResources("xml/organisms");
        foreach (XmlElement attribute in doc.DocumentElement.SelectNodes("attributes/attribute"))
        {
            attributes[int.Parse(attribute.GetAttribute("id"))] = attribute.GetAttribute("name");
        }
        foreach (XmlElement quality in doc.DocumentElement.SelectNodes("qualities/quality"))
        {
            qualityNames.Add(quality.GetAttribute("name"));
            qualityColors.Add(HexColor(quality.GetAttribute("color")));
            qualityImages.Add(quality.GetAttribute("image"));
        }
        foreach (XmlElement org in doc.DocumentElement.SelectNodes("organism"))
        {
            int id = int.Parse(org.GetAttribute("id"));
            string img = org.GetAttribute("img_id");
            int attribute = int.Parse(org.GetAttribute("attribute"));
            organisms[id] = new PVZ_organisms_info(id,
                string.IsNullOrEmpty(img) ? id : int.Parse(img),
                org.GetAttribute("name"),
                attribute,
                getAttributeName(attribute),
                int.Parse(org.GetAttribute("width")),
                int.Parse(org.GetAttribute("height")),
                org.GetAttribute("quality"));
        }
    }

    private static Color HexColor(string hex)
    {
        int rgb = System.Convert.ToInt32(hex, 16);
        return new Color(((rgb >> 16) & 0xff) / 255f, ((rgb >> 8) & 0xff) / 255f, (rgb & 0xff) / 255f);
    }

    /// <summary>
    /// A fresh copy of that kind's data; a kind the data does not hold gives a blank one whose
    /// picture is its id.
    /// </summary>
    public static PVZ_organisms_info getOrgInfoByID(int id)
    {
        Load();
        PVZ_organisms_info info;
        if (!organisms.TryGetValue(id, out info))
        {
            return new PVZ_organisms_info(id, id, string.Empty, 0, string.Empty, 1, 1, string.Empty);
        }
        return info.Copy();
    }

    public static string getAttributeName(int attribute)
    {
        Load();
        string name;
        return attributes.TryGetValue(attribute, out name) ? name : string.Empty;
    }

    /// <summary>
    /// The colour of a quality; an unknown quality is white.
    /// </summary>
    public static Color get_qualityColor(string quality_name)
    {
        Load();
        int index = qualityNames.IndexOf(quality_name);
        return index < 0 ? Color.white : qualityColors[index];
    }

    /// <summary>
    /// The badge sprite of a quality; an unknown quality has none.
    /// </summary>
    public static string set_qualityImage(string quality_name)
    {
        Load();
        int index = qualityNames.IndexOf(quality_name);
        return index < 0 ? string.Empty : qualityImages[index];
    }

    /// <summary>
    /// A talent level's colour: the quality colour of that rank, every three levels one rank
    /// higher (level 0 the lowest).
    /// </summary>
    public static Color GetTalentSoulColor(int level)
    {
        Load();
        if (qualityColors.Count == 0)
        {
            return Color.white;
        }
        int rank = level <= 0 ? 0 : (level - 1) / 3 + 1;
        return qualityColors[Mathf.Clamp(rank, 0, qualityColors.Count - 1)];
    }
}

using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Reads the game's data: server replies and the language texts.
/// </summary>
public class PVZ_XML_manager
{
    private static Dictionary<string, string> language;

    /// <summary>
    /// The text of that name in Resources/xml/language, its {0}, {1}... taking the values given;
    /// a name with no text gives the name.
    /// </summary>
    public static string getLanguageByName(string name, params object[] values)
    {
        if (language == null)
        {
            language = new Dictionary<string, string>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml((Resources.Load("xml/language") as TextAsset).text);
            foreach (XmlNode text in doc.DocumentElement.SelectNodes("text"))
            {
                language[text.Attributes["name"].Value] = text.InnerText;
            }
        }
        string value;
        if (!language.TryGetValue(name, out value))
        {
            return name;
        }
        return values == null || values.Length == 0 ? value : string.Format(value, values);
    }

    /// <summary>
    /// The number in the text as a float; text that is no number gives 0.
    /// </summary>
    public static float GetValue(string text)
    {
        float value;
        return float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : 0f;
    }

    /// <summary>
    /// The number in the element's attribute of that name; a missing attribute gives 0.
    /// </summary>
    public static float GetValue(string attributeName, XmlElement element)
    {
        return GetValue(element.GetAttribute(attributeName));
    }

    public static decimal GetValue_Decimal(string text)
    {
        decimal value;
        return decimal.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : 0m;
    }

    public static long GetValue_Long(string text)
    {
        return (long)GetValue_Decimal(text);
    }

    public static double GetValue_double(string text)
    {
        double value;
        return double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) ? value : 0d;
    }

    /// <summary>
    /// "1" and "true" (any case) are true.
    /// </summary>
    public static bool stringToBool(string text)
    {
        return text != null && (text.Trim() == "1" || text.Trim().ToLowerInvariant() == "true");
    }

    /// <summary>
    /// The XML file of that path in Resources.
    /// </summary>
    public static XmlDocument LoadFileFormResources(string path)
    {
        return LoadFileFormString((Resources.Load(path) as TextAsset).text);
    }

    /// <summary>
    /// The XML document in the text; null when the text is no XML.
    /// </summary>
    public static XmlDocument LoadFileFormString(string text)
    {
        XmlDocument doc = new XmlDocument();
        try
        {
            doc.LoadXml(text);
        }
        catch (XmlException)
        {
            return null;
        }
        return doc;
    }

    /// <summary>
    /// Where a data file of that name is kept on this machine: below the Resources folder.
    /// </summary>
    public static string ReturnOS_Path(string name)
    {
        return Resources.Root + name;
    }

    /// <summary>
    /// A reply the server refused is an XML document with a response element of 0 and the error
    /// text in its data element; a request that failed is refused with its error. Any other reply
    /// is accepted, its text being the data.
    /// </summary>
    public static returnData ExReturnData(PVZ_netNode_ctrl netNode)
    {
        returnData result = new returnData();
        if (!string.IsNullOrEmpty(netNode.netNode.error))
        {
            result.response = false;
            result.data = netNode.netNode.error;
            return result;
        }
        string text = netNode.netNode.text;
        result.response = true;
        result.data = text;
        if (text.TrimStart().StartsWith("<"))
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text);
            XmlNode response = doc.DocumentElement.SelectSingleNode("response");
            if (response != null)
            {
                result.response = response.InnerText.Trim() != "0";
                XmlNode data = doc.DocumentElement.SelectSingleNode("data");
                result.data = data == null ? string.Empty : data.InnerText;
            }
        }
        return result;
    }

    /// <summary>
    /// ExReturnData, and a refused reply opens the error line window with its text.
    /// </summary>
    public static returnData ExReturnDataAndShowError(PVZ_netNode_ctrl netNode)
    {
        returnData result = ExReturnData(netNode);
        if (!result.response)
        {
            GameObject win = NGUI_manager.openWindow("PVZ_messagebox_lineError", netNode.GetFather());
            if (win != null)
            {
                win.GetComponent<PVZ_messagebox_errorLine>().startError(result.data);
            }
        }
        return result;
    }
}

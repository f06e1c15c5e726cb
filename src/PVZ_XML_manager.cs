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

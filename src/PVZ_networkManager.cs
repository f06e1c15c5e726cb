using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sends the request list to the game server, one node after another, and hands each reply with
/// its state to the window that asked; a node with no window goes to every open window.
/// </summary>
public class PVZ_networkManager
{
    public static string ServerPath = string.Empty;
    public static string PVZ_Cookie = string.Empty;
    public static string hostCode = string.Empty;
    public static string chatServerAddress = string.Empty;
    public static bool ResourceReady = true;
    public static bool runInBackGround = false;
    public static PVZ_netGroup_ctrl netGroup = new PVZ_netGroup_ctrl();
    private static bool fullScreenLoading = false;
    private static List<NGUI_windowBase> broadcastTargets = new List<NGUI_windowBase>();

    public static PVZ_netNode_ctrl createNetNode(NGUI_windowBase father, string description, int id, string url)
    {
        return new PVZ_netNode_ctrl(father, description, id, url);
    }

    private static Dictionary<int, System.Xml.XmlElement> requestTable;

    /// <summary>
    /// A request of the request table (Resources/xml/requests: request[id, description, url]),
    /// its URL on ServerPath with the cookie at the end.
    /// </summary>
    public static PVZ_netNode_ctrl createNetNodeFromXML(NGUI_windowBase father, int id)
    {
        if (requestTable == null)
        {
            requestTable = new Dictionary<int, System.Xml.XmlElement>();
            System.Xml.XmlDocument doc = PVZ_XML_manager.LoadFileFormResources("xml/requests");
            foreach (System.Xml.XmlElement request in doc.DocumentElement.SelectNodes("request"))
            {
                requestTable[int.Parse(request.GetAttribute("id"))] = request;
            }
        }
        System.Xml.XmlElement entry = requestTable[id];
        return createNetNode(father, entry.GetAttribute("description"), id, ServerPath + entry.GetAttribute("url") + PVZ_Cookie);
    }

    /// <summary>
    /// Loads the picture at the URL into the texture; the art is not decoded here, the texture
    /// gets a blank picture named after the URL once it is loaded. An empty URL loads nothing.
    /// </summary>
    public static void beginImageNode(UITexture texture, string url)
    {
        if (texture == null || string.IsNullOrEmpty(url))
        {
            return;
        }
        game_manager.gameManager.StartCoroutine(loadImage(texture, url));
    }

    private static IEnumerator loadImage(UITexture texture, string url)
    {
        WWW image = new WWW(url);
        yield return image;
        if (string.IsNullOrEmpty(image.error) && texture != null)
        {
            Texture2D picture = new Texture2D(64, 64);
            picture.name = url;
            texture.mainTexture = picture;
        }
    }

    public static void addNetNodeToList(PVZ_netNode_ctrl node)
    {
        netGroup.netNodeList.Add(node);
    }

    /// <summary>
    /// Starts a new list; a list already sent goes on by itself.
    /// </summary>
    public static void CleanNetNodeList()
    {
        netGroup = new PVZ_netGroup_ctrl();
    }

    public static void setFullScreentLoading(bool isFullScreen)
    {
        fullScreenLoading = isFullScreen;
    }

    public static void RemoveLoadingListenEvent()
    {
        fullScreenLoading = false;
    }

    public static void beginNetNodeList()
    {
        game_manager.gameManager.StartCoroutine(sendNetNodeList(netGroup));
    }

    public static void addNetBroadcastTarget(NGUI_windowBase window)
    {
        if (!broadcastTargets.Contains(window))
        {
            broadcastTargets.Add(window);
        }
    }

    public static void removeNetBroadcastTarget(NGUI_windowBase window)
    {
        broadcastTargets.Remove(window);
    }

    private static IEnumerator sendNetNodeList(PVZ_netGroup_ctrl group)
    {
        foreach (PVZ_netNode_ctrl node in group.netNodeList.ToArray())
        {
            yield return loadNetNode(node);
            sendNetMessage(node);
        }
        group.SetState(net_state.AllOver);
        if (group.listDescription == "battleStart")
        {
            PVZ_battlemanager.battleStart(group);
        }
    }

    /// <summary>
    /// Sends one node; DebugToolManager answers it first when one of its tools matches.
    /// </summary>
    public static IEnumerator loadNetNode(PVZ_netNode_ctrl node)
    {
        node.SetState(net_state.loading);
        if (DebugToolManager.debugToolManager != null)
        {
            node.netNode = DebugToolManager.debugToolManager.DebugURL(node.URL, null);
        }
        if (node.netNode == null)
        {
            node.netNode = new WWW(node.URL);
        }
        yield return node.netNode;
        node.SetState(string.IsNullOrEmpty(node.netNode.error) ? net_state.loadingOver : net_state.hasError);
    }

    /// <summary>
    /// A window that has closed since it asked gets nothing.
    /// </summary>
    private static void sendNetMessage(PVZ_netNode_ctrl node)
    {
        NGUI_windowBase father = node.GetFather();
        if ((object)father == null)
        {
            foreach (NGUI_windowBase target in broadcastTargets.ToArray())
            {
                if (target != null)
                {
                    target._NetMessage(node, node.state);
                }
            }
        }
        else if (father != null && father.gameObject.activeInHierarchy)
        {
            father._NetMessage(node, node.state);
        }
    }
}

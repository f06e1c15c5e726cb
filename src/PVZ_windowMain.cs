using UnityEngine;

/// <summary>
/// The main screen (prefab "PVZ_windowMain"); it is NGUI_manager.mainWindow from the time it
/// wakes. It holds the friend button and the friend request blink button, and the task arrows:
/// a TaskArrorw_ flag marks a task whose arrow still has to be shown, SetArrorw puts the arrow
/// "Arrorw" on a button.
/// </summary>
public class PVZ_windowMain : NGUI_windowBase
{
    public Transform FriendTrans;
    public Transform friendIrequestOther;
    [HideInInspector]
    public bool TaskArrorw_1 = false;
    [HideInInspector]
    public bool TaskArrorw_2 = false;
    [HideInInspector]
    public bool TaskArrorw_4 = false;
    [HideInInspector]
    public bool TaskArrorw_5 = false;
    [HideInInspector]
    public bool TaskArrorw_6 = false;
    [HideInInspector]
    public bool TaskArrorw_7 = false;
    [HideInInspector]
    public bool TaskArrorw_11 = false;
    [HideInInspector]
    public bool TaskArrorw_15 = false;
    [HideInInspector]
    public bool TaskArrorw_17 = false;
    [HideInInspector]
    public bool TaskArrorw_19 = false;
    [HideInInspector]
    public bool TaskArrorw_20 = false;
    [HideInInspector]
    public bool TaskArrorw_21 = false;

    protected override void Awake()
    {
        base.Awake();
        NGUI_manager.mainWindow = this;
    }

    /// <summary>
    /// Puts the arrow on the button at that place, size and turn.
    /// </summary>
    public void SetArrorw(Transform target, Vector3 position, Vector3 scale, Vector3 eulerAngles)
    {
        GameObject arrow = new GameObject("Arrorw");
        arrow.transform.parent = target;
        arrow.transform.localPosition = position;
        arrow.transform.localScale = scale;
        arrow.transform.localEulerAngles = eulerAngles;
    }

    /// <summary>
    /// The dungeon button's event state (500) and stone dungeon (527) replies, kept until the world
    /// dungeon reply (526), the last of the three, opens the dungeon chooser.
    /// </summary>
    private string activityDungeonText;
    private string stoneDungeonText;

    /// <summary>
    /// The dungeon button's three replies open the dungeon chooser with their texts (a refused one
    /// gives null). The hunting grounds' caves (15, sent with no window) open the cave window.
    /// </summary>
    public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
    {
        base.Event_NetMessage(netNode, state);
        if (netNode.GetFather() == this && (netNode.ID == 500 || netNode.ID == 526 || netNode.ID == 527))
        {
            string text = checkReturnData(netNode) ? netNode.netNode.text : null;
            if (netNode.ID == 500)
            {
                activityDungeonText = text;
            }
            else if (netNode.ID == 527)
            {
                stoneDungeonText = text;
            }
            else
            {
                WindowDungeonsChoose chooser = NGUI_manager.openWindow("WindowDungeonsChoose").GetComponent<WindowDungeonsChoose>();
                chooser.SetDungeonChooseUI(activityDungeonText, stoneDungeonText, text);
            }
        }
        else if (netNode.ID == 15 && (object)netNode.GetFather() == null)
        {
            if (checkReturnData(netNode))
            {
                PVZ_windowCaveChoose caveWindow = NGUI_manager.openWindow("PVZ_windowCaveChoose").GetComponent<PVZ_windowCaveChoose>();
                caveWindow.InitCaves(netNode.description, netNode.netNode.text);
            }
        }
    }

    /// <summary>
    /// The friends window is done with: it closes.
    /// </summary>
    public void IsFinshFriendRequest()
    {
        Transform friends = NGUI_manager.UIScaleRoot.transform.FindChild("PVZ_windowFriends");
        if (friends != null)
        {
            friends.GetComponent<NGUI_windowBase>().hideWindow();
        }
    }
}

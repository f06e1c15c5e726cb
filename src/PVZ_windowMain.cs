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

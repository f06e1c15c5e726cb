using System.Collections.Generic;

/// <summary>
/// The request list that PVZ_networkManager sends: its nodes, id, description, the window it is
/// for, and AllOver once every node is answered.
/// </summary>
public class PVZ_netGroup_ctrl
{
    public List<PVZ_netNode_ctrl> netNodeList = new List<PVZ_netNode_ctrl>();
    public NGUI_windowBase fatherWindow;
    public string listDescription = string.Empty;
    public int listID = -1;
    public net_state state = net_state.loading;

    public void SetListID(int id)
    {
        listID = id;
    }

    public void SetState(net_state state)
    {
        this.state = state;
    }
}

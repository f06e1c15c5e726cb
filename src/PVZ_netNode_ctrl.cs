using UnityEngine;

/// <summary>
/// One request: the window that asked, its description and id, its URL, its WWW and its state.
/// </summary>
public class PVZ_netNode_ctrl
{
    public int ID;
    public string description;
    public string URL;
    public WWW netNode;
    public net_state state = net_state.loading;
    private NGUI_windowBase father;

    public PVZ_netNode_ctrl(NGUI_windowBase father, string description, int id, string url)
    {
        this.father = father;
        this.description = description;
        this.ID = id;
        this.URL = url;
    }

    public NGUI_windowBase GetFather()
    {
        return father;
    }

    public void SetState(net_state state)
    {
        this.state = state;
    }
}

using LitJson;

/// <summary>
/// The title bar over the main screen (prefab "PVZ_title"); it is NGUI_manager.playerTitle from
/// the time it wakes. It shows the player's VIP badge and offers more hunting times.
/// </summary>
public class PVZ_title : NGUI_windowBase
{
    public UISprite vipImage;

    protected override void Awake()
    {
        base.Awake();
        NGUI_manager.playerTitle = this;
    }

    /// <summary>
    /// The VIP badge of the player's grade, hidden when the VIP time is over.
    /// </summary>
    public void changeVipImage()
    {
        if (game_manager.Player == null)
        {
            return;
        }
        game_manager.CheckShowVip(vipImage, game_manager.Player.VIP_grade.ToString(), game_manager.Player._VipTime.ToString(), 1);
    }

    /// <summary>
    /// The prices of more challenge times (reply 30000, asked for without a window) are kept for
    /// the add challenge times dialog.
    /// </summary>
    public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
    {
        base.Event_NetMessage(netNode, state);
        if (netNode.ID == 30000 && checkReturnData(netNode))
        {
            AddChallengeTimeManager.addChallengeTimeInfo = JsonMapper.ToObject<AddChallengeTimeInfo>(netNode.netNode.text);
        }
    }

    /// <summary>
    /// Offers more hunting times (the add challenge times dialog for "hunter").
    /// </summary>
    public void AddChallengTimes()
    {
        AddChallengeTimeManager.ShowAddChallengeTimeWindow("hunter", this);
    }
}

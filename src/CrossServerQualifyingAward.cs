/// <summary>
/// The qualifying rewards window, opened on the qualifyingReward reply.
/// </summary>
public class CrossServerQualifyingAward : NGUI_windowBase
{
    public QualifyingReward rewardJson;

    public void setMode(QualifyingReward mode)
    {
        rewardJson = mode;
    }
}

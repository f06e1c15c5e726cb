/// <summary>
/// The limited-time spending panel of the rewards hub (prefab "PVZ_limitTimeConsumeMoneyWindow").
/// </summary>
public class PVZ_limitChargeMoneyWindow1 : NGUI_windowBase
{
}

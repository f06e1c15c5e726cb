/// <summary>
/// The contest award panel of the rewards hub (prefab "PVZ_contestAwardWindow").
/// </summary>
public class PVZ_contestAward : NGUI_windowBase
{
}

/// <summary>
/// The friend award panel of the rewards hub (prefab "PVZ_friendAwardWindow").
/// </summary>
public class PVZ_fiendAwardWindow : NGUI_windowBase
{
}

/// <summary>
/// The battlefield window (prefab "PVZ_battleField"); the cross-server fight only opens and hides it.
/// </summary>
public class PVZ_battleFiled : NGUI_windowBase
{
}

/// <summary>
/// A tips window that is shown while a button is held and hidden on release.
/// </summary>
public class PVZ_vip_tips_LifeTime : NGUI_windowBase
{
}

/// <summary>
/// The task window; taskClass is the task the player is on.
/// </summary>
public class PVZ_windowTask : NGUI_windowBase
{
    public static PVZ_taskClass taskClass = new PVZ_taskClass();
}

/// <summary>
/// The platform the build is made for (game_manager.plantform).
/// </summary>
public enum pvz_plantform
{
    normal,
    p91,
    pps,
    pps_store,
    sina
}

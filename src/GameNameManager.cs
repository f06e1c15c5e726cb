/// <summary>
/// The game's name as the texts show it, and whether the build is the 91 platform's.
/// </summary>
public class GameNameManager
{
    public static string GetGameName()
    {
        return PVZ_XML_manager.getLanguageByName("@GameName");
    }

    public static bool Is91Platform()
    {
        return game_manager.plantform == pvz_plantform.p91;
    }
}

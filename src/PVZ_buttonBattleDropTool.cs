/// <summary>
/// A battle-drop item button; clicked is shared by all of them and cleared when the level-up
/// window opens.
/// </summary>
public class PVZ_buttonBattleDropTool : NGUI_buttonBase
{
    public static bool clicked = false;
}

using UnityEngine;

/// <summary>
/// The tip that PVZ_dungeon_openCaveTips shows while a zombie's icon is held.
/// </summary>
public class PVZ_dungeon_tool_tips : NGUI_windowBase
{
    public int zombID;

    public void initPanl(int zombID)
    {
        this.zombID = zombID;
    }
}

using UnityEngine;

/// <summary>
/// The world dungeon map (prefab "PVZ_window_dungeons"), opened by the dungeon chooser with the
/// fuben display reply.
/// </summary>
public class PVZ_window_dungeons : NGUI_windowBase
{
    public string gateID;
    public PVZ_DungeonMapMSG mapMSG;

    public void firstDo()
    {
        gateID = null;
        mapMSG = null;
    }

    public void doData(string gate, PVZ_DungeonMapMSG msg)
    {
        gateID = gate;
        mapMSG = msg;
    }
}

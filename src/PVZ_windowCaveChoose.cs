using UnityEngine;

/// <summary>
/// The hunting grounds' cave window (prefab "PVZ_windowCaveChoose", NGUI_manager.caveWindow):
/// the cave kind shown, the cave a click aims at, and what the cave buttons' confirm dialogs
/// act on.
/// </summary>
public class PVZ_windowCaveChoose : NGUI_windowBase
{
    /// <summary>
    /// "private", "public" or "private_2": the hunting ground the caves belong to.
    /// </summary>
    public string Cavetype = string.Empty;
    public GameObject target;
    public bool IsSingleCave;
    public int item_count;
    public PVZ_Tool_info item_18;
    public PVZ_Cave_info wantTimesandsCave;
    public PVZ_Cave_info wantOpenNewCave;

    public int Task1state;
    public int Task2state;
    public int Task4state;
    public int Task5state;
    public int Task11state;
    public int Task15state;
    public int Task17state;
    public int Task19state;
    public int Task21state;

    protected override void begin()
    {
        NGUI_manager.caveWindow = gameObject;
        base.begin();
    }
}

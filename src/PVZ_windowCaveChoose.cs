using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The hunting grounds' cave window (prefab "PVZ_windowCaveChoose", NGUI_manager.caveWindow):
/// the cave kind shown, a cave button per cave, the cave a click aims at, and what the cave
/// buttons' confirm dialogs act on.
/// </summary>
public class PVZ_windowCaveChoose : NGUI_windowBase
{
    /// <summary>
    /// "private", "public" or "private_2": the hunting ground the caves belong to.
    /// </summary>
    public string Cavetype = string.Empty;
    [HideInInspector]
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

    /// <summary>
    /// The caves of a hunting ground (the cave list reply): the buttons of the caves shown before
    /// go, and each cave gets a cave button (prefab "PVZ_caveButton") named after its id.
    /// </summary>
    public void InitCaves(string caveType, string caveList)
    {
        Cavetype = caveType;
        foreach (PVZ_buttonCave old in GetComponentsInChildren<PVZ_buttonCave>(true))
        {
            old.transform.parent = null;
            Destroy(old.gameObject);
        }
        List<PVZ_Cave_info> caves = PVZ_jsonManager.MapToCaveList(caveList);
        foreach (PVZ_Cave_info cave in caves)
        {
            GameObject button = Instantiate(Resources.Load("PVZ_caveButton")) as GameObject;
            button.name = "PVZ_caveButton" + cave.getId();
            button.transform.parent = transform;
            button.transform.localScale = Vector3.one;
            cave.button = button;
            button.GetComponent<PVZ_buttonCave>().targetCave = cave;
        }
    }
}

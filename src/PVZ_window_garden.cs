/// <summary>
/// The garden screen, least part: its plant grid, the cell a plant was last sent to, the
/// tutorial arrow's state and the VIP item chosen in the VIP buy window.
/// </summary>
public class PVZ_window_garden : NGUI_windowBase
{
    /// <summary>
    /// The grid of the garden's plants; the grid window sets itself here when it opens.
    /// </summary>
    [UnityEngine.HideInInspector]
    public PVZ_window_gardentable_plant gardenPlantPanle;
    public int putInPosition = -1;
    public bool IsShowGardenArrow = false;
    public string vip_tooID;
}

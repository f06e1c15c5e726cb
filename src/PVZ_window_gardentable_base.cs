using UnityEngine;

/// <summary>
/// A drop grid over the garden (PVZ_window_gardentable_friend, PVZ_window_gardentable_my): its
/// cell sprites, named "cell" + column + row, each marking its cell's top-left corner.
/// </summary>
public class PVZ_window_gardentable_base : NGUI_windowBase
{
    public Transform root;
    [HideInInspector]
    public PVZ_window_garden win_garden;

    protected const float cellWidth = 100f;
    protected const float cellHeight = 80f;

    /// <summary>
    /// The sprite of the cell of that number, or null when this grid has no such cell.
    /// </summary>
    public UISprite getCell(int no)
    {
        Transform cell = transform.FindChild("cell" + no.ToString("00"));
        if (cell == null || no < 0)
        {
            return null;
        }
        return cell.GetComponent<UISprite>();
    }
}

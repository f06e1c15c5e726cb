using UnityEngine;

/// <summary>
/// The drop grid over the own garden: columns 4 and 5, rows 0 to 2. Each cell sprite marks its
/// cell's top-left corner.
/// </summary>
public class PVZ_window_gardentable_my : PVZ_window_gardentable_base
{
    public UISprite cell40;
    public UISprite cell41;
    public UISprite cell42;
    public UISprite cell50;
    public UISprite cell51;
    public UISprite cell52;

    /// <summary>
    /// Lays the cells out: row 2 on top, column 5 right of column 4.
    /// </summary>
    public void initPanle()
    {
        for (int column = 4; column <= 5; column++)
        {
            for (int row = 0; row <= 2; row++)
            {
                getCell(column * 10 + row).transform.localPosition = new Vector3((column - 5) * cellWidth, (row - 1) * cellHeight, 0f);
            }
        }
    }

    /// <summary>
    /// The number of the cell under the pointer, or 888.
    /// </summary>
    public int getCell_ID()
    {
        return PVZ_garden_manager.GetCellID(NGUI_manager.getMousePosition(),
            new float[] { cell40.transform.position.x, cell50.transform.position.x },
            new float[] { cell40.transform.position.y, cell41.transform.position.y, cell42.transform.position.y }, 4);
    }
}

using UnityEngine;

/// <summary>
/// The drop grid over a friend's garden: columns 0 to 3, rows 0 to 2. Each cell sprite marks its
/// cell's top-left corner; cells past the garden's unlocked amount are red.
/// </summary>
public class PVZ_window_gardentable_friend : PVZ_window_gardentable_base
{
    public UISprite cell00;
    public UISprite cell01;
    public UISprite cell02;
    public UISprite cell10;
    public UISprite cell11;
    public UISprite cell12;
    public UISprite cell20;
    public UISprite cell21;
    public UISprite cell22;
    public UISprite cell30;
    public UISprite cell31;
    public UISprite cell32;

    /// <summary>
    /// Lays the cells out (row 2 on top) and marks locked ones red: cell (x, y) is open while
    /// y*4+x is below the garden's unlocked amount.
    /// </summary>
    public void initPanle()
    {
        int unlockedAmount = game_manager.Player.garden.get_am();
        for (int column = 0; column <= 3; column++)
        {
            for (int row = 0; row <= 2; row++)
            {
                UISprite cell = getCell(column * 10 + row);
                cell.transform.localPosition = new Vector3((column - 2) * cellWidth, (row - 1) * cellHeight, 0f);
                cell.spriteName = row * 4 + column < unlockedAmount ? "green" : "red";
            }
        }
    }

    /// <summary>
    /// The number of the cell under the pointer, or 888.
    /// </summary>
    public int getCell_ID()
    {
        return PVZ_garden_manager.GetCellID(NGUI_manager.getMousePosition(),
            new float[] { cell02.transform.position.x, cell12.transform.position.x, cell22.transform.position.x, cell32.transform.position.x },
            new float[] { cell00.transform.position.y, cell01.transform.position.y, cell02.transform.position.y }, 0);
    }
}

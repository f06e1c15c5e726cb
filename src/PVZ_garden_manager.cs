using UnityEngine;

/// <summary>
/// Garden state shared between its windows: the cell (x, y) of the last plant sent to the
/// garden, and the cell under the pointer in a garden grid.
/// </summary>
public class PVZ_garden_manager
{
    public static Vector2 LastAddPosition = Vector2.zero;

    /// <summary>
    /// The grid's cell sprites mark each cell's top-left corner. colX holds the x of each column's
    /// cells, rowY the y of rows 0..2 (row 2 on top); the last column and the bottom row are as
    /// wide as the ones beside them. Returns the cell number column*10+row under p, or 888.
    /// </summary>
    public static int GetCellID(Vector2 p, float[] colX, float[] rowY, int firstColumn)
    {
        int column = -1;
        for (int i = 0; i < colX.Length; i++)
        {
            float right = i + 1 < colX.Length ? colX[i + 1] : colX[i] * 2 - colX[i - 1];
            if (p.x > colX[i] && p.x < right)
            {
                column = i;
            }
        }
        int row = -1;
        for (int j = 0; j < rowY.Length; j++)
        {
            float bottom = j > 0 ? rowY[j - 1] : rowY[0] - (rowY[1] - rowY[0]);
            if (p.y < rowY[j] && p.y > bottom)
            {
                row = j;
            }
        }
        if (column == -1 || row == -1)
        {
            return 888;
        }
        return (firstColumn + column) * 10 + row;
    }
}

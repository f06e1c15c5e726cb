using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The garden's plant grid: 6 columns by 3 rows of cells, made in code. cellList[row*6+column]
/// holds the cell numbered column*10+row; columns 0 to 3 are a friend's garden, 4 and 5 the own.
/// </summary>
public class PVZ_window_gardentable_plant : NGUI_windowBase
{
    [HideInInspector]
    public List<PVZ_window_gardentable_Cell> cellList = new List<PVZ_window_gardentable_Cell>();

    protected override void Awake()
    {
        base.Awake();
        for (int row = 0; row < 3; row++)
        {
            for (int column = 0; column < 6; column++)
            {
                GameObject cell = new GameObject("cell" + column + row);
                cell.transform.parent = transform;
                PVZ_window_gardentable_Cell c = cell.AddComponent<PVZ_window_gardentable_Cell>();
                c.cell_NO = column * 10 + row;
                cellList.Add(c);
            }
        }
    }

    /// <summary>
    /// The garden window beside this one takes this grid as its gardenPlantPanle.
    /// </summary>
    protected override void begin()
    {
        base.begin();
        Transform garden = transform.parent.FindChild("PVZ_window_garden");
        if (garden != null)
        {
            garden.GetComponent<PVZ_window_garden>().gardenPlantPanle = this;
        }
    }

    /// <summary>
    /// The cell of that number, or null.
    /// </summary>
    public PVZ_window_gardentable_Cell getCell(int no)
    {
        foreach (PVZ_window_gardentable_Cell c in cellList)
        {
            if (c.get_cell_NO() == no)
            {
                return c;
            }
        }
        return null;
    }
}

using UnityEngine;

/// <summary>
/// One cell of the garden's plant grid: its number (column*10+row) and the plant in it, or null.
/// </summary>
public class PVZ_window_gardentable_Cell : MonoBehaviour
{
    public int cell_NO;
    public PVZ_organisms_info organisms_info;

    public int get_cell_NO()
    {
        return cell_NO;
    }

    public PVZ_organisms_info get_PVZ_organisms_info()
    {
        return organisms_info;
    }
}

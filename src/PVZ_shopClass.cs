using System.Collections.Generic;

/// <summary>
/// The shop reply: a list of shop entries, each one itself a PVZ_shopClass with its id, the item
/// id (p_id), how many one buy gives (num) and the price.
/// </summary>
public class PVZ_shopClass : List<PVZ_shopClass>
{
    public string id;
    public string p_id;
    public string num;
    public string price;

    /// <summary>
    /// The name of the item of that id.
    /// </summary>
    public string name(int toolId)
    {
        return PVZ_Tool_manager.getToolInfoByID(toolId).Get_name();
    }
}

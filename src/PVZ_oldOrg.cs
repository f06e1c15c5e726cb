/// <summary>
/// A plant's values from before an item was used on it (PVZ_windowQianghua.updatePanel).
/// </summary>
public class PVZ_oldOrg
{
    public string name;
    public string quality_name;
    public int img_id;
    public string hp_max;
    public string Attack;
    public string Precision;
    public string Miss;
    public string pullulation;
}

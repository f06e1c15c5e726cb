/// <summary>
/// The synthesis tab of the compound window; a synthesis keeps here what it added to each stat,
/// which the result window subtracts to show the values before.
/// </summary>
public class PVZ_windowTagCompound_zhiwuhecheng : NGUI_windowBase
{
    public static string hp_added = "0";
    public static string attack_added = "0";
    public static string precision_added = "0";
    public static string miss_added = "0";
    public static string speed_added = "0";
}

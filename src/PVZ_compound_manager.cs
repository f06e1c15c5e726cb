/// <summary>
/// Keeps a snapshot of a plant taken before an item, an evolution or a synthesis changes it, so
/// the result windows can show its values before and after.
/// </summary>
public class PVZ_compound_manager
{
    /// <summary>
    /// The plant's values as text, as the result windows show them.
    /// </summary>
    public class Orginfo_old
    {
        public string HP_max;
        public string attack;
        public string precision;
        public string miss;
        public string pullulation;
        public string quality;
        public string img_id;
    }

    private static Orginfo_old orginfo_old = new Orginfo_old();

    public static int Orginfo_old_imgID;
    public static string Orginfo_old_speed;

    /// <summary>
    /// Takes the snapshot of the plant as it is now.
    /// </summary>
    public static void SetOrginfoOld(PVZ_organisms_info org)
    {
        orginfo_old = new Orginfo_old();
        orginfo_old.HP_max = org.Get_Hp_max().ToString();
        orginfo_old.attack = org.Get_Attack().ToString();
        orginfo_old.precision = org.Get_Precision().ToString();
        orginfo_old.miss = org.Get_Miss().ToString();
        orginfo_old.pullulation = org.Get_pullulation().ToString();
        orginfo_old.quality = org.Get_quality_name();
        orginfo_old.img_id = org.Get_img_id().ToString();
        Orginfo_old_imgID = (int)PVZ_XML_manager.GetValue(orginfo_old.img_id);
        Orginfo_old_speed = org.Get_Speed().ToString();
    }

    public static Orginfo_old GetOrginfoOld()
    {
        return orginfo_old;
    }
}

/// <summary>
/// One plant or monster: its kind's data from the plant data file (picture, name, attribute,
/// size) and its own values (id, level, life, attack, precision, dodge, speed, growth, quality,
/// experience, garden, talents and soul).
/// </summary>
public class PVZ_organisms_info
{
    /// <summary>
    /// Neither constructor sets it, so it stays 0 until Set_id.
    /// </summary>
    private int id;
    private int orderId;
    private int img_id;
    private string name = string.Empty;
    private int attribute;
    private string attribute_name = string.Empty;
    /// <summary>
    /// Size starts at 1 by 1 when the parameterless constructor is used.
    /// </summary>
    private int width = 1;
    private int height = 1;
    private int grade;
    /// <summary>
    /// Nothing here keeps hp at or below hp_max, or above zero; both setters store any value,
    /// negatives included.
    /// </summary>
    private decimal hp;
    private decimal hp_max;
    private decimal attack;
    private decimal precision;
    private decimal miss;
    private decimal speed;
    private int pullulation;
    private string quality_name = string.Empty;
    private decimal power;
    private decimal exp;
    private decimal exp_min;
    private decimal exp_max;
    /// <summary>
    /// Stays 0 from either constructor until Set_gardenID is called.
    /// </summary>
    private int gardenID;
    private decimal comp_hp;
    private decimal comp_attack;
    private decimal comp_pre;
    private decimal comp_miss;
    private decimal comp_speed;
    /// <summary>
    /// Copy replaces this with a new instance, so a copy does not start with the original's soul
    /// and talents.
    /// </summary>
    public SoulTalentCtr soulTalent = new SoulTalentCtr();

    /// <summary>
    /// Leaves ids, grade and stats at zero, strings empty and the size at 1 by 1.
    /// </summary>
    public PVZ_organisms_info()
    {
    }

    /// <summary>
    /// Sets only the kind's data; id, grade, stats, experience and garden stay at zero until their
    /// setters are called.
    /// </summary>
    public PVZ_organisms_info(int orderId, int img_id, string name, int attribute, string attribute_name, int width, int height, string quality_name)
    {
        this.orderId = orderId;
        this.img_id = img_id;
        this.name = name;
        this.attribute = attribute;
        this.attribute_name = attribute_name;
        this.width = width;
        this.height = height;
        this.quality_name = quality_name;
    }

    /// <summary>
    /// A copy with its own values and its own soul and talents.
    /// </summary>
    public PVZ_organisms_info Copy()
    {
        // MemberwiseClone copies every field, including ints, decimals and string references;
        // strings are immutable, so the copy's values change independently of the original's.
        PVZ_organisms_info copy = (PVZ_organisms_info)MemberwiseClone();
        // Replacing the cloned reference means the original's soul and talent contents are not
        // carried over; the copy holds whatever a new SoulTalentCtr holds.
        copy.soulTalent = new SoulTalentCtr();
        return copy;
    }

    public int Get_id() { return id; }
    public void Set_id(int value) { id = value; }
    public int Get_OrderId() { return orderId; }
    public void Set_OrderId(int value) { orderId = value; }
    /// <summary>
    /// Picture, name and attribute have no plain setters, so after construction the attribute
    /// changes only through Set_Attribute_name.
    /// </summary>
    public int Get_img_id() { return img_id; }
    public string Get_name() { return name; }
    public int Get_attribute() { return attribute; }

    /// <summary>
    /// The attribute's name from the plant data for that attribute.
    /// </summary>
    public void Set_Attribute_name(int value)
    {
        // The number and name are set together so they stay in step; the name comes from
        // PVZ_organisms_manager.getAttributeName for the new value.
        attribute = value;
        attribute_name = PVZ_organisms_manager.getAttributeName(value);
    }

    public int Get_width() { return width; }
    public int Get_height() { return height; }
    public int Get_Grade() { return grade; }
    public void Set_Grade(int value) { grade = value; }
    public decimal Get_Hp() { return hp; }
    public void Set_Hp(decimal value) { hp = value; }
    public decimal Get_Hp_max() { return hp_max; }
    public void Set_Hp_max(decimal value) { hp_max = value; }
    public decimal Get_Attack() { return attack; }
    public void Set_Attack(decimal value) { attack = value; }
    public decimal Get_Precision() { return precision; }
    public void Set_Precision(decimal value) { precision = value; }
    public decimal Get_Miss() { return miss; }
    public void Set_Miss(decimal value) { miss = value; }
    public decimal Get_Speed() { return speed; }
    public void Set_Speed(decimal value) { speed = value; }
    public int Get_pullulation() { return pullulation; }
    public void Set_pullulation(int value) { pullulation = value; }
    public string Get_quality_name() { return quality_name; }
    public void Set_quality_name(string value) { quality_name = value; }
    public decimal Get_power() { return power; }
    public void Set_power(decimal value) { power = value; }
    public void Set_exp(decimal value) { exp = value; }
    public void Set_exp_min(decimal value) { exp_min = value; }
    public void Set_exp_max(decimal value) { exp_max = value; }
    public int Get_gardenID() { return gardenID; }
    public void Set_gardenID(int value) { gardenID = value; }
    public void Set_comp_hp(decimal value) { comp_hp = value; }
    public void Set_comp_attack(decimal value) { comp_attack = value; }
    public void Set_comp_pre(decimal value) { comp_pre = value; }
    public void Set_comp_miss(decimal value) { comp_miss = value; }
    public void Set_comp_speed(decimal value) { comp_speed = value; }
}

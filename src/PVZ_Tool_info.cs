/// <summary>
/// One item: its data from the item data file (id, picture, name, type, description, use) and,
/// for an item held in the warehouse, how many the player has.
/// </summary>
public class PVZ_Tool_info
{
    private int id;
    private int img_id;
    private string name = string.Empty;
    private int type;
    private string type_name = string.Empty;
    private string describe = string.Empty;
    private string use_result = string.Empty;
    private int amount;

    public PVZ_Tool_info()
    {
    }

    public PVZ_Tool_info(int id, int img_id, string name, int type, string type_name, string describe, string use_result)
    {
        this.id = id;
        this.img_id = img_id;
        this.name = name;
        this.type = type;
        this.type_name = type_name;
        this.describe = describe;
        this.use_result = use_result;
    }

    /// <summary>
    /// A copy of this item's data with its own amount.
    /// </summary>
    public PVZ_Tool_info Copy()
    {
        return (PVZ_Tool_info)MemberwiseClone();
    }

    public int Get_id() { return id; }
    public void Set_id(int value) { id = value; }
    public int Get_img_id() { return img_id; }
    public string Get_name() { return name; }
    public int Get_type() { return type; }
    public string Get_type_name() { return type_name; }
    public string Get_describe() { return describe; }
    public string Get_use_result() { return use_result; }
    public int Get_amount() { return amount; }
    public void Set_amount(int value) { amount = value; }
}

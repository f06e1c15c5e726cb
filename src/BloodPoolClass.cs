/// <summary>
/// Holds the blood pool reply as raw strings; PVZ_windowBloodPool parses each into numbers.
/// </summary>
public class BloodPoolClass
{
    public string pool_hp_max;
    public string hp_pool;   
    public string tool_small_value;
    public string tool_medium_value;
    public string tool_big_value;
}

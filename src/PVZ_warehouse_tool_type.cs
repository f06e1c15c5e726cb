/// <summary>
/// Warehouse item types. The gem types are the nine colours, 36 to 44; the code switches on them,
/// so they are constants.
/// </summary>
public class PVZ_warehouse_tool_type
{
	public const int redGem = 36;
	public const int greenGem = 37;
	public const int yanjingGem = 38;
	public const int blueGem = 39;
	public const int whiteGem = 40;
	public const int lightGem = 41;
	public const int blackGem = 42;
	public const int purpleGem = 43;
	public const int tianheGem = 44;
}

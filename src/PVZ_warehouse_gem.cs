/// <summary>
/// The warehouse's gem page: its paged list of gems.
/// </summary>
public class PVZ_warehouse_gem : NGUI_windowBase
{
	public NGUI_contentBase1 contentBase;

	/// <summary>
	/// True for the gem item types, red (36) to tianhe (44).
	/// </summary>
	public static bool IsGem(int type)
	{
		return type >= PVZ_warehouse_tool_type.redGem && type <= PVZ_warehouse_tool_type.tianheGem;
	}
}

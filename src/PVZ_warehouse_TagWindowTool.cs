/// <summary>
/// The warehouse's items page: its paged list.
/// </summary>
public class PVZ_warehouse_TagWindowTool : NGUI_windowBase
{
	public NGUI_contentBase1 contentBase;
}

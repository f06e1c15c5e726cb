/// <summary>
/// The warehouse's books page: its paged list.
/// </summary>
public class PVZ_warehouse_checkBookTools : NGUI_windowBase
{
	public NGUI_contentBase1 contentBase;
}

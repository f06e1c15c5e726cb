/// <summary>
/// The warehouse's plants page: its paged list.
/// </summary>
public class PVZ_warehouse_TagWindowOrgs : NGUI_windowBase
{
	public NGUI_contentBase1 contentBase;
}

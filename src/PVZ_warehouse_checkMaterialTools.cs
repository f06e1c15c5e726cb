/// <summary>
/// The warehouse's materials page: its paged list.
/// </summary>
public class PVZ_warehouse_checkMaterialTools : NGUI_windowBase
{
	public NGUI_contentBase1 contentBase;
}

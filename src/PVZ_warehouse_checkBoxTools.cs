/// <summary>
/// The warehouse's boxes page: its paged list.
/// </summary>
public class PVZ_warehouse_checkBoxTools : NGUI_windowBase
{
	public NGUI_contentBase1 contentBase;
}

/// <summary>
/// The paged list of the stone compound window: one slot for each warehouse item.
/// </summary>
public class PVZ_content_stone_Compound : NGUI_contentBase1
{
}

/// <summary>
/// A plant button of the warehouse windows (the prefab a plant list's slots are made from).
/// </summary>
public class PVZ_buttonMyPlant : NGUI_buttonBase
{
}

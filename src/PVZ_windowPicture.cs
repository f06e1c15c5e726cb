/// <summary>
/// The picture window that the system settings window opens for players of grade 12 and above.
/// </summary>
public class PVZ_windowPicture : NGUI_windowBase
{
}

/// <summary>
/// The settings window that the system settings window opens.
/// </summary>
public class PVZ_windowSetting : NGUI_windowBase
{
}

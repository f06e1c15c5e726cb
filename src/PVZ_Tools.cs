using UnityEngine;

/// <summary>
/// Small helpers: the name of a numbered list object, and a one-line message window.
/// </summary>
public class PVZ_Tools
{
    /// <summary>
    /// The object name of the list entry with that number, so entries sort by name in order.
    /// </summary>
    public static string SetNumName(int num)
    {
        return num.ToString("D4");
    }

    /// <summary>
    /// Opens the error line window with the message and, where given, the detail below it.
    /// </summary>
    public static void OpenSimpleMessageWindow(string message, string detail)
    {
        GameObject win = NGUI_manager.openWindow("PVZ_messagebox_lineError", null);
        if (win != null)
        {
            win.GetComponent<PVZ_messagebox_errorLine>().startError(string.IsNullOrEmpty(detail) ? message : message + "\n" + detail);
        }
    }
}

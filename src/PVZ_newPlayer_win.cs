using UnityEngine;

/// <summary>
/// The new player's tutorial window: its step, the highlight (whole), the pointer (point) and the
/// text box (font) with its text. While game_manager.Player.newPlayer_win is set, replies are not
/// checked.
/// </summary>
public class PVZ_newPlayer_win : NGUI_windowBase
{
    public GameObject whole;
    public GameObject point;
    public GameObject font;
    public UILabel text;
    [HideInInspector]
    public int STEP = 0;

    public void MoveNextStep()
    {
        STEP++;
    }

    /// <summary>
    /// Shows the window again for the current step.
    /// </summary>
    public void refresh()
    {
        showWindow();
    }
}

/*
 * A button whose click saves the game settings through game_manager.
 */
using UnityEngine;

public class NGUI_buttonOptionAccetp : NGUI_buttonBase
{
    public override void DoClickEvent()
    {
        game_manager.saveSetting();
    }
}

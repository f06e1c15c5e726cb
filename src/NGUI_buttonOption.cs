/*
 * A button whose click opens NGUI_windowOption under its father window.
 */
using UnityEngine;

public class NGUI_buttonOption : NGUI_buttonBase {


    public override void DoClickEvent()
    {
        NGUI_manager.openWindow("NGUI_windowOption",fatherWindow);
    }
}

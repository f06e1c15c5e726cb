/*
 * Turns a press and release into a click: OnClickHandle fires on release only when no drag came
 * while pressed. Dragging across the button therefore never counts as a click.
 */
using System;
using UnityEngine;
/// <summary>
/// 庆祝活动点击内容按钮
/// </summary>
public class CelebrationContenButton : pvz_monobase
{
    public bool isDrag;
    private bool isPress = false;


    [HideInInspector]
    public Action OnClickHandle;
	
    private void OnDrag(Vector2 delta) {
        if (isPress) {
            isDrag = true;
        }
    }

    private void OnPress(bool isPressed) {
        isPress = isPressed;
        if (isPress) {
            isDrag = false;
        }
        if (!isPressed && !isDrag) {
            if (OnClickHandle != null) {
                OnClickHandle();
            }
            isDrag = false;
        }
    }
}

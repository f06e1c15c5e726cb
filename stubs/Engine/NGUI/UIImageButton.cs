// Stand-in for NGUI's UIImageButton: a button that swaps its sprite on hover and press.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;

    bool mHovered;

    void OnHover(bool isOver) { mHovered = isOver; Show(isOver ? hoverSprite : normalSprite); }

    void OnPress(bool pressed) { Show(pressed ? pressedSprite : mHovered ? hoverSprite : normalSprite); }

    void Show(string sprite)
    {
        if (enabled && target != null && !string.IsNullOrEmpty(sprite)) target.spriteName = sprite;
    }
}

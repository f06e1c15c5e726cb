// Stand-in for NGUI's UIFilledSprite: a sprite that keeps how much of it is filled (0..1).
using UnityEngine;

public class UIFilledSprite : UISprite
{
    [SerializeField] float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = value < 0f ? 0f : value > 1f ? 1f : value; MarkAsChanged(); }
    }
}

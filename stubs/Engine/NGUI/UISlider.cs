// Stand-in for NGUI's UISlider: keeps its value (0..1).
using UnityEngine;

public class UISlider : MonoBehaviour
{
    [SerializeField] float mValue = 1f;

    public float sliderValue { get { return mValue; } set { mValue = value < 0f ? 0f : value > 1f ? 1f : value; } }
}

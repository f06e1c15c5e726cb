// Stand-in for NGUI's UIPanel: the panel that holds widgets; keeps its alpha (0..1).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField] float mAlpha = 1f;

    public float alpha { get { return mAlpha; } set { mAlpha = value < 0f ? 0f : value > 1f ? 1f : value; } }
}

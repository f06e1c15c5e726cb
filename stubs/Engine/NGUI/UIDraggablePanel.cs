// Stand-in for NGUI's UIDraggablePanel: a scroll view; keeps whether its content overflows vertically.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
    [SerializeField] bool mMoveVertically;

    // Whether the content is taller than the panel; nothing is measured here, the host may set it.
    public bool shouldMoveVertically { get { return mMoveVertically; } set { mMoveVertically = value; } }
}

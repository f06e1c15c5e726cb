// Stand-in for NGUI's UIRoot: marks the root object of the interface.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}

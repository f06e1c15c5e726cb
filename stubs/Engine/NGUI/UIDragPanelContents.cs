// Stand-in for NGUI's UIDragPanelContents: marks an item whose drags scroll its panel.
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
}

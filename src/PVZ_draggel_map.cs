using UnityEngine;

// 生物地图上的拖动
public class PVZ_draggel_map : MonoBehaviour {

	/// <summary>
	/// Holds only references set in the inspector; this class adds no drag logic of its own.
	/// </summary>
	public UIPanel myView;		// 拖动的对象
	public UIDraggablePanel viewDraggel; // 拖拽控制
}

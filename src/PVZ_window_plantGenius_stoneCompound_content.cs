using UnityEngine;
using System.Collections.Generic;

public class PVZ_window_plantGenius_stoneCompound_content : NGUI_windowBase {
	
	/// <summary>
	/// Values match warehouse item types for the stone boxes; ALL is zero and means no filtering.
	/// </summary>
	public enum DisType
	{
		ALL = 0,
		HONG = 36,//物品类型：36 红天使石匣		57 红天使石英
		LAN = 39,//物品类型：39 蓝天使石匣		60 蓝天使石英
		LU = 37,//物品类型：37 绿天使石匣		58 绿天使石英
		BAI = 40,//物品类型：40 白天使石匣		61 白天使石英
		YAN = 38,//物品类型：38 岩天使石匣		59 岩天使石英
		RI = 41,//物品类型：41 日天使石匣		62 日天使石英
		HEI = 42,//物品类型：42 黑天使石匣	63 黑天使石英
		ZI = 43,//物品类型：43 紫天使石匣		64 紫天使石英
		TIAN = 44,
	}
	public PVZ_content_stone_Compound contentBase;

	public List<PVZ_Tool_info> myToolList;
	/// <summary>
	/// The disType argument is not used yet; every tool in the warehouse is listed.
	/// </summary>
	public void DisplayInit(DisType disType)
	{

		// The content grid needs its father window set before init so its buttons can report back.
		contentBase.fatherWindow = this;

		myToolList = pvz_wareHouseManager.getToolList();
		contentBase.init(myToolList.Count);
	}
	protected override void begin()
	{
		base.begin();
		DisplayInit(DisType.ALL);
	}
}

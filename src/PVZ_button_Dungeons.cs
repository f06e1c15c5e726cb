/*
 * A click queues three server requests: active state (node 500), stone dungeon info (527) and
 * world dungeon info (526). All three are addressed to the parent window and sent as one batch
 * without the full-screen loading indicator.
 */
using UnityEngine;
using LitJson;

public class PVZ_button_Dungeons : NGUI_buttonBase {
	public override void DoClickEvent()
	{
		// Clearing first leaves only these three nodes in the batch.
		PVZ_networkManager.CleanNetNodeList();
		RequestActiveInitState("active", "getState",
			500, null, false);
		// 点睛石副本信息
        RequestActiveInitState("fuben", "showFubenInfo", 
							   527, "stone", false);
        // 世界副本信息
        RequestActiveInitState("fuben", "showFubenInfo",
							   526, "world", false);
		PVZ_networkManager.setFullScreentLoading(false);
		PVZ_networkManager.beginNetNodeList();
	}

	/// <summary>
	///向服务器请求初始状态
    /// m=fuben&a=showFubenInfo&par[]=world
	/// </summary>
	void RequestActiveInitState(string partName,string requestStateName , int id ,string par,bool isFullScreen)
	{
		string parString = string.Empty;
		if (!string.IsNullOrEmpty(par))
		{
			parString = "&par[]=" + par;
		}

		// With par "world", the query is m=fuben&a=showFubenInfo&par[]=world&pvz_ios_cookie=…; a
		// null or empty par drops the par[] part.
		string path = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=" + partName + "&a="
			+ requestStateName + parString + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(fatherWindow,requestStateName , id, path));
	}
}

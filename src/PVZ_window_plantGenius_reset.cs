/*
 * Sends a talent reset request for a plant when ButtonReset is pressed; SetPlantInfo must run
 * first because the URL uses the stored plant's id.
 */
using UnityEngine;

public class PVZ_window_plantGenius_reset : NGUI_windowBase {

	public UIButton close;

	private PVZ_organisms_info mPinfo;
	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		if(gameObjName == "ButtonReset"){
			string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=apiorganism&a=restTalent&par[]=" + mPinfo.Get_id()
				+ "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
			PVZ_netNode_ctrl net = PVZ_networkManager.createNetNode(fatherWindow,"talentReset",6001,url);
			PVZ_networkManager.setFullScreentLoading(false);
			// The queue is cleared before the node is added, so this reset is the only queued
			// request.
			PVZ_networkManager.CleanNetNodeList();
			PVZ_networkManager.addNetNodeToList(net);
			PVZ_networkManager.beginNetNodeList();
		}
	}

	public void SetPlantInfo(PVZ_organisms_info pinfo){
		mPinfo = pinfo;
	}

	public override void Event_NetMessage(PVZ_netNode_ctrl netNode,net_state state)
	{
		base.Event_NetMessage(netNode, state);
	}

}

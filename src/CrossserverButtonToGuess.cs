/*
 * A button that opens one group's guessing view. When CrossServerWindowGuessReward.canGuess is
 * set, it stores its groupId in CrossServerWindowGuess.CurrentGuessGroupID and sends a getGroup
 * request for that group. The reply goes to the button's fatherWindow under the
 * "getGroupInGuessReward" description. Otherwise it shows only a banner.
 */
using UnityEngine;

public class CrossserverButtonToGuess : NGUI_buttonBase
{
	//记录jymember的值 分组id来进入竞猜界面
	public string groupId;

	public void Init(string id)
	{
		groupId = id;
	}

	public override void DoClickEvent ()
	{
		base.DoClickEvent ();

		if (!CrossServerWindowGuessReward.canGuess) {
			game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName ("@CrossServerFinalGuess14"));
			return;
		}

		//记录分组id为后面跳转页面做准备
		CrossServerWindowGuess.CurrentGuessGroupID = groupId;
		
		string url = PVZ_networkManager.ServerPath +
			"/pvz/index.php/amf/api?" +
		"m=serverbattle&" +
		"a=getGroup&" +
			"par[]="+groupId+"&" +
		"pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		print (url);
		
		PVZ_networkManager.setFullScreentLoading (false);
		PVZ_netNode_ctrl net = PVZ_networkManager.createNetNode (fatherWindow, "getGroupInGuessReward", (int)CrossServerMessageType.GroupInfoInGuess, url);
		PVZ_networkManager.CleanNetNodeList ();
		PVZ_networkManager.addNetNodeToList(net);
		PVZ_networkManager.beginNetNodeList ();
	}
}

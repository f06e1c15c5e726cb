/*
 * Claims the reward for one won guess. Init stores the group id, and a click sends a guessAward
 * request with that id, with the parent window and message 12104 passed to the net node.
 */
using UnityEngine;

public class CrossServerButtonReceiveReward : NGUI_buttonBase {
    public string groupID;
    
    public void Init(string groupID) {
        this.groupID = groupID;
    }
    public override void DoClickEvent() {
        base.DoClickEvent();
        #region 领取竞猜活动奖励
        string mUrl = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=serverbattle&a=guessAward&par[]=" + this.groupID + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
        print(mUrl);
        PVZ_networkManager.setFullScreentLoading(false);
        PVZ_netNode_ctrl node = PVZ_networkManager.createNetNode(this.fatherWindow, "guessAward", 12104, mUrl);
        PVZ_networkManager.CleanNetNodeList();
        PVZ_networkManager.addNetNodeToList(node);
        PVZ_networkManager.beginNetNodeList(); 
        #endregion
    }


}

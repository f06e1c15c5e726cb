/*
 * Drives one final-stage node of the cross-server bracket. Init picks the icon and hit-area size
 * from the group's status code, and DoClickEvent sends a server request chosen by that status.
 * Status "1" requests the group for guessing, "2" requests all guesses for the reward view, "3"
 * fetches the fight log to replay the battle, and "4" hides the node. Each request clears the
 * shared net node list, queues one node and starts it.
 */
using UnityEngine;

public class CrossServerButtonFinalNode : NGUI_buttonBase {
    public UISlicedSprite Icon;
    /// <summary>
    /// Kept from Init so DoClickEvent can switch on the same status and send its id, so Init must
    /// run before any click.
    /// </summary>
    private FinalGroup Agroup;

    /// <summary>
    /// Icon scale and BoxCollider size are set to the same vector, so the clickable area matches
    /// the drawn icon: 80x40 for statuses "1" and "2", 50x50 for "3".
    /// </summary>
    Vector3 scaleA = new Vector3(80, 40, 1);
    Vector3 scaleB = new Vector3(50, 50, 1);
    public void Init(FinalGroup Agroup) {
        this.Agroup = Agroup;

        //判断 当前按钮状态
        switch (this.Agroup.status) {
            case "1":
                this.Icon.spriteName = "07";
                this.GetComponent<BoxCollider>().size = scaleA;
                this.Icon.gameObject.transform.localScale = scaleA;
                break;
            case "2":
                this.Icon.spriteName = "08";
                this.GetComponent<BoxCollider>().size = scaleA;
                this.Icon.gameObject.transform.localScale = scaleA;
                break;
            case "3":
                this.Icon.spriteName = "09";
                this.GetComponent<BoxCollider>().size = scaleB;
                this.Icon.gameObject.transform.localScale = scaleB;
                break;
            case "4":
                this.gameObject.SetActive(false);
                break;
        }
    }
    //策划要求：统一为可点击面板
    public override void DoClickEvent() {
        base.DoClickEvent();
        //根据不同类型 调用不同接口
        switch (this.Agroup.status) {
            case "1":
                // Stores the group id in a static field of CrossServerWindowGuess before the
                // request goes out.
                CrossServerWindowGuess.CurrentGuessGroupID = this.Agroup.id;
                string mUrl1 = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=serverbattle&a=getGroup&par[]=" + this.Agroup.id + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
                print(mUrl1);
                PVZ_networkManager.setFullScreentLoading(false);
                PVZ_netNode_ctrl node1 = PVZ_networkManager.createNetNode(this.fatherWindow, "getGroup", (int)CrossServerMessageType.GroupInfoInGuess, mUrl1);
                PVZ_networkManager.CleanNetNodeList();
                PVZ_networkManager.addNetNodeToList(node1);
                PVZ_networkManager.beginNetNodeList();
                // 竞猜活动按钮
                //调用getGroup接口
                break;
            case "2":
                // 竞猜奖励按钮
                //调用allGuess接口
                CrossServerWindowGuessReward.type = 1;
                string mUrl2 = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=serverbattle&a=allGuess&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
                PVZ_networkManager.setFullScreentLoading(false);
                PVZ_netNode_ctrl node2 = PVZ_networkManager.createNetNode(this.fatherWindow, "allGuess", 12101, mUrl2);
                PVZ_networkManager.CleanNetNodeList();
                PVZ_networkManager.addNetNodeToList(node2);
                PVZ_networkManager.beginNetNodeList();
                break;
            case "3":
                // 观看决赛回放
                //调用fightLog接口
                string mUrl3 = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=serverbattle&a=fightLog&par[]="+this.Agroup.id+"&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
                // Only the replay branch turns full-screen loading on, passes no parent window,
                // and sets the list description to "battleStart".
                PVZ_networkManager.setFullScreentLoading(true);
                PVZ_netNode_ctrl node3 = PVZ_networkManager.createNetNode(null, "battleStart", 70, mUrl3);
                PVZ_networkManager.CleanNetNodeList();
                PVZ_networkManager.addNetNodeToList(node3);
                PVZ_networkManager.netGroup.listDescription = "battleStart";
                PVZ_networkManager.beginNetNodeList();
                break;
            case "4":
                // 敬请期待 无事件
                break;

        }
    }
}

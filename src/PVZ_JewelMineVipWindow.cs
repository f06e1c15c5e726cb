/*
 * Window with one button whose click depends on the type passed to SetButtonName. Type 1 sends
 * network request 14, type 2 opens the pay window and closes this one, and any other type does
 * nothing. When request 14 returns to this window, the warehouse is updated from the reply. Tools
 * 499 and 500 are then passed to a newly opened VIP buy window, and this window closes.
 */
using UnityEngine;
using SmoothMoves;

public class PVZ_JewelMineVipWindow : NGUI_windowBase
{
    public UIButton ContinueVipButton;
    /// <summary>
    /// Read at click time rather than in begin, so calling SetButtonName after the window has begun
    /// still takes effect.
    /// </summary>
    int type;

    public PVZ_JewelMineVipWindow()
    {

    }

    protected override void begin()
    {
        base.begin();

        if (ContinueVipButton != null)
        {
            UIEventListener.Get(ContinueVipButton.gameObject).onClick = delegate(UnityEngine.GameObject go)
            {
                if (type == 1)
                {
                    PVZ_netNode_ctrl node = PVZ_networkManager.createNetNodeFromXML(this, 14);
                    // Clears the pending request list and turns off full-screen loading before
                    // queuing this node alone and starting the list.
                    PVZ_networkManager.netGroup.SetListID(-1);
                    PVZ_networkManager.CleanNetNodeList();
                    PVZ_networkManager.setFullScreentLoading(false);
                    PVZ_networkManager.addNetNodeToList(node);
                    PVZ_networkManager.beginNetNodeList();
                }
                else if (type == 2)
                {
                    NGUI_manager.openWindow("PVZ_window_pay");
                    hideWindow();
                }
            };
        }
    }

    public void SetButtonName(string name, int vipType)
    {
        type = vipType;
        if (ContinueVipButton != null)
        {
            UILabel tempLabel = ContinueVipButton.GetComponentInChildren<UILabel>();
            if (tempLabel != null)
            {
                tempLabel.text = name;
            }
        }
    }

    public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
    {
        base.Event_NetMessage(netNode, state);
        if (!checkReturnData(netNode)) return;
        // Both checks are needed so that replies to request 14 raised by other windows are ignored
        // here.
        if ((netNode.ID == 14) && (netNode.GetFather() ==  this))
        {
            pvz_wareHouseManager.updateWareHouse(netNode);
            PVZ_Tool_info smallToolInfo = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(499);
            PVZ_Tool_info bigToolInfo = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(500);
            GameObject win = NGUI_manager.openWindow("PVZ_VIPbuy", null);
            PVZ_windowVipBuy tempWin = win.GetComponent<PVZ_windowVipBuy>();
            tempWin.SetFatherWindow(lastWindow); 
            tempWin.buy_Init(smallToolInfo, bigToolInfo);
            hideWindow();
        }

    }
}

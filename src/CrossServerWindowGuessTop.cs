/*
 * Prompt shown when the Top bet is refused for lack of VIP. Mode 1 offers the pay window. Mode 2
 * loads the warehouse, looks up items 499 and 500, and opens the VIP buy window for them,
 * re-parented to this prompt's father so that the bet dialog receives its results. Any other mode
 * leaves the button label unchanged and the button inert.
 */
using UnityEngine;

public class CrossServerWindowGuessTop : NGUI_windowBase
{
    PVZ_Tool_info tz_01 = null;
    PVZ_Tool_info tz_02 = null;

    public UILabel buttonLabel;

    public int type;

    public void InitUI(int type)
    {
        this.type = type;
        if (this.type == 1)
        {
            buttonLabel.text = PVZ_XML_manager.getLanguageByName("@CrossServerFinalGuess12");
        }
        else if (this.type == 2)
        {
            buttonLabel.text = PVZ_XML_manager.getLanguageByName("@CrossServerFinalGuess13");
        }
    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);

        if (gameObjName == "ButtonClose")
        {
            hideWindow();
        }
        else if (gameObjName == "Button")
        {
            if (type == 1)
            {
                NGUI_manager.openWindow("PVZ_Window_Pay", null);
                hideWindow();
            }
            else if (type == 2)
            {
                // Node template 14 is taken from XML config. Its reply refreshes the warehouse
                // before the VIP buy window opens.
                PVZ_netNode_ctrl tmpNetNode = PVZ_networkManager.createNetNodeFromXML(this, 14);

                PVZ_networkManager.netGroup.SetListID(-1);
                PVZ_networkManager.CleanNetNodeList();
                PVZ_networkManager.setFullScreentLoading(false);
                PVZ_networkManager.addNetNodeToList(tmpNetNode);
                PVZ_networkManager.beginNetNodeList();
            }
        }
    }

    public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
    {
        base.Event_NetMessage(netNode, state);

        if (!checkReturnData(netNode))
            return;

        // The father check skips replies with id 14 that were started by other windows.
        if (netNode.ID == 14 && netNode.GetFather() == this)
        {
            pvz_wareHouseManager.updateWareHouse(netNode);

            tz_01 = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(499);
            tz_02 = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(500);

            GameObject buyVipGui = NGUI_manager.openWindow("PVZ_VIPbuy", null);
            PVZ_windowVipBuy buyVipGuiScript = buyVipGui.GetComponent<PVZ_windowVipBuy>();
            // The VIP buy window reports to this window's father, the bet dialog, so its DoEvent
            // and network replies handle the buy-and-use chain.
            buyVipGuiScript.SetFatherWindow(fatherWindow);
            buyVipGuiScript.buy_Init(tz_01, tz_02);
            hideWindow();
        }
    }
}

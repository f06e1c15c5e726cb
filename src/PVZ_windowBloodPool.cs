/*
 * Shows the blood pool's current and maximum HP, picks a picture by how full it is, and toggles
 * the restore state on the server. Opening the window sends an init request. Its reply fills the
 * static pool values and then sends a state request, whose reply sets the switch. The switch
 * button asks the server for the opposite state, and CurrentState changes only when that reply
 * arrives. The static values feed PVZ_windowBloodLiquid's limit check, and that window asks this
 * one to reload after a liquid is used.
 */
using UnityEngine;

public class PVZ_windowBloodPool : NGUI_windowBase
{

    //当前的hp
    //最大的hp
    //及最大hp和当前hp的百分比
    ///3种消耗品增加的值

    //血池的标志是一定比例的血
    //血池的状态改变是根据具体的血量来；
    private BloodPoolClass bloodPoolInfo;

    public UILabel hpPoolAmount;

    public UITexture bloodPoolTex;

    public UISlicedSprite ButtonSwitchSprite;

    public UILabel ButtonSwitchLabel;

    /// <summary>
    /// These are static so PVZ_windowBloodLiquid.IsOutVolumeLimit can read them; they are rewritten
    /// on each init reply.
    /// </summary>
    public static decimal hp_pool_now;
    public static decimal hp_pool_max;
    public static int tool_small_value;
    public static int tool_medium_value;
    public static int tool_large_value;
    
    /// <summary>
    /// Stays false until the state reply arrives, so an early switch press asks to turn the pool
    /// on.
    /// </summary>
    private bool CurrentState;

    protected override void begin()
    {
        base.begin();

        InitPanle();
    }

    private void InitPanle()
    {
        SendInitRequest();
    }

    /// <summary>
    /// Sends the init request as ID 2100; that reply drives the display and the later state
    /// request.
    /// </summary>
    private void SendInitRequest()
    {
        string RequestUrL;
        RequestUrL = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=hppool&a=init"
            + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;

        PVZ_networkManager.setFullScreentLoading(false);
        PVZ_networkManager.CleanNetNodeList();
        PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, "init", 2100, RequestUrL));
        PVZ_networkManager.beginNetNodeList();
        pvz_monobase.print(PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=hppool&a=init");
    }

    /// <summary>
    /// Uses ID 2101 with description "GetRestoreHpState"; the liquid window's use reply shares the
    /// ID with another description.
    /// </summary>
    private void SendGetStateRequest()
    {
        string RequestUrL = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=apiuser&a=GetRestoreHpState"
            + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
        PVZ_networkManager.setFullScreentLoading(false);
        PVZ_networkManager.CleanNetNodeList();
        PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, "GetRestoreHpState", 2101, RequestUrL));
        PVZ_networkManager.beginNetNodeList();
        pvz_monobase.print(PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=apiuser&a=GetRestoreHpState");
    }

    /// <summary>
    /// Sends the on request as ID 2102 or the off request as ID 2103. The button updates only after
    /// the matching reply.
    /// </summary>
    private void SwitchBloodPool(bool turnOn)
    {
        string Off = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=apiuser&a=SetRestoreHpState&par[]=0"
        + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;

        string On = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=apiuser&a=SetRestoreHpState&par[]=1"
            + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;

        PVZ_networkManager.setFullScreentLoading(false);
        PVZ_networkManager.CleanNetNodeList();

        if (turnOn)
            PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, "TurnOn", 2102, On));
        else
            PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, "TurnOff", 2103, Off));

        PVZ_networkManager.beginNetNodeList();
    }

    /// <summary>
    /// Only the label text differs between the two states.
    /// </summary>
    private void ChangSwitchState(bool isOn)
    {
        if (isOn)
        {
            ButtonSwitchSprite.spriteName = "blue";
            ButtonSwitchLabel.text = PVZ_XML_manager.getLanguageByName("@bloodPool_10");
        }
        else
        {
            ButtonSwitchSprite.spriteName = "blue";
            ButtonSwitchLabel.text = PVZ_XML_manager.getLanguageByName("@bloodPool_11");
        }
    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        switch (gameObjName)
        {
            case "Button_sure":
                // Setting this window as the liquid window's last window lets that window reload
                // the pool after a liquid is used.
                NGUI_manager.openWindow("PVZ_windowBloodLiquid", this).GetComponent<PVZ_windowBloodLiquid>().SetLastWindow(this);
                break;
            case "ButtonSwitch":
                SwitchBloodPool(!this.CurrentState);
                break;
        }
    }

    public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
    {
        base.Event_NetMessage(netNode,state);

        if (!checkReturnData(netNode))
        {
            return;
        }
        else
        {
            if (netNode.ID == 2101 && netNode.description == @"GetRestoreHpState")
            {
                // A reply of "1" means on; any other text means off.
                if (netNode.netNode.text == @"1")
                {
                    this.CurrentState = true;
                    ChangSwitchState(this.CurrentState);
                }
                else
                {
                    this.CurrentState = false;
                    ChangSwitchState(this.CurrentState);
                }
            }
            else if (netNode.ID == 2102 && netNode.description == @"TurnOn")
            {
                this.CurrentState = true;
                ChangSwitchState(this.CurrentState);
            }
            else if (netNode.ID == 2103 && netNode.description == @"TurnOff")
            {
                this.CurrentState = false;
                ChangSwitchState(this.CurrentState);
            }
            else if (netNode.ID == 2100 && netNode.description == @"init")
            {
                pvz_monobase.print(netNode.netNode.text);
                bloodPoolInfo = PVZ_jsonManager.GetBloodPoolClass(netNode.netNode.text);

                // The raw strings are shown as they arrive, before any parsing.
                hpPoolAmount.text = bloodPoolInfo.hp_pool + " / " + bloodPoolInfo.pool_hp_max;


                hp_pool_now = PVZ_XML_manager.GetValue_Decimal(bloodPoolInfo.hp_pool);
                hp_pool_max = PVZ_XML_manager.GetValue_Decimal(bloodPoolInfo.pool_hp_max);
                tool_small_value = (int)PVZ_XML_manager.GetValue(bloodPoolInfo.tool_small_value);
                tool_medium_value = (int)PVZ_XML_manager.GetValue(bloodPoolInfo.tool_medium_value);
                tool_large_value = (int)PVZ_XML_manager.GetValue(bloodPoolInfo.tool_big_value);

                // A zero maximum shows the empty picture and skips both the ratio and the state
                // request, since the division below needs a nonzero divisor.
                if (hp_pool_max == 0)
                {
                    bloodPoolTex.mainTexture = Resources.Load("PVZ/texture/BloodPoolTextures/bp0") as Texture;
                    game_manager.CreateYellowBanner("error");
                    return;
                }

                //根据比例来设置界面上的小人的
                float perent;
                // Fill ratio used to choose the picture; 300 of 1000 gives 0.3.
                perent = (float)(hp_pool_now / hp_pool_max);

                // Below 10 HP the empty picture shows whatever the ratio is. Otherwise ratios
                // below 0.4 use bp1, 0.4 up to 0.8 use bp2, 0.8 up to 0.95 use bp3, and the rest
                // use bp4. For example, 300 of 1000 gives bp1.
                if (hp_pool_now < 10)
                {
                    bloodPoolTex.mainTexture = Resources.Load("PVZ/texture/BloodPoolTextures/bp0") as Texture;
                }
                else if (hp_pool_now >= 10 && perent < 0.4f)
                {
                    bloodPoolTex.mainTexture = Resources.Load("PVZ/texture/BloodPoolTextures/bp1") as Texture;
                }
                else if (perent >= 0.4f && perent < 0.8f)
                {
                    bloodPoolTex.mainTexture = Resources.Load("PVZ/texture/BloodPoolTextures/bp2") as Texture;
                }
                else if (perent >= 0.8f && perent < 0.95f)
                {
                    bloodPoolTex.mainTexture = Resources.Load("PVZ/texture/BloodPoolTextures/bp3") as Texture;
                }
                else
                {
                    bloodPoolTex.mainTexture = Resources.Load("PVZ/texture/BloodPoolTextures/bp4") as Texture;
                }
                // The state request is sent only after a successful init, so the switch reflects
                // the server once the pool has loaded.
                SendGetStateRequest();
            }
        }

    }


}

// Test helper: a window that records the clicks and messages it receives, holding one button of
// each kind of the shared button classes (option, tip, blinking, plain).
using System.Collections.Generic;

public class RecordingWindow : NGUI_windowBase
{
    public NGUI_buttonOption ButtonOption;
    public NGUI_ButtonTipsBase ButtonTips;
    public NGUI_canBlinkButton ButtonBlink;
    public UIButton ButtonPlain;
    public List<string> clicks = new List<string>();
    public List<message> events = new List<message>();
    public List<string> replies = new List<string>();

    public override void buttonEventBase(string gameObjName)
    {
        clicks.Add(gameObjName);
    }

    public override void DoEvent(object sender, message EventMessage)
    {
        events.Add(EventMessage);
    }

    public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
    {
        replies.Add(netNode.ID + " " + state + " " + (checkReturnData(netNode) ? netNode.netNode.text : "refused"));
    }
}

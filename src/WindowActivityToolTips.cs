/*
 * Fills the tip popup's title and description from a PVZ_Tool_info; a message of any other type
 * leaves both labels unchanged.
 */
using UnityEngine;

public class WindowActivityToolTips : NGUI_WindowTipsBase
{
    public UILabel Title;

    public UILabel Des;

    public override void InitUI(object message)
    {
        if (message is PVZ_Tool_info)
        {
            PVZ_Tool_info toolInfo = message as PVZ_Tool_info;
            Title.text = toolInfo.Get_name();
            Des.text = toolInfo.Get_use_result();
        }
    }
}

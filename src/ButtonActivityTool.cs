/*
 * A reward icon button. InitUI looks up a tool by numeric id, may override its amount, and shows
 * its icon and count. The stored tool feeds the tip popup, and a click is forwarded by SendMessage
 * to a configured target.
 */
using UnityEngine;

public class ButtonActivityTool : NGUI_ButtonTipsBase
{
    public GameObject Target;
    public string methodName;

    public PVZ_Tool_info tool;

    public UITexture ICO;

    public UILabel Num;

    public void InitUI(string id, string num = "")
    {
        // int.Parse throws on an id that is not a number, before any UI is touched.
        int Int_Id = int.Parse(id);

        tool = PVZ_Tool_manager.getToolInfoByID(Int_Id);
        // An empty num keeps the tool's own amount and also leaves the Num label blank, because
        // Num.text is set to num as given.
        if (!string.IsNullOrEmpty(num))
        {
            tool.Set_amount(int.Parse(num));
        }
        Texture2D Ico = PVZ_Tool_manager.GetIcoByID(Int_Id);

        if (Ico != null)
        {
            ICO.mainTexture = null;

            ICO.mainTexture = Ico;
        }
        if (Num != null)
        {
            Num.text = num;
        }
    }

    public override void InitTips()
    {
        base.InitTips();

        if (tool != null)
        {
            Tips.InitUI(tool);
        }
    }


    public override void DoClickEvent()
    {
        if (Target == null)
        {
            return;
        }

        // A message is sent only when both Target and methodName are set; the receiving object
        // needs a method with that name.
        if(Target != null && !string.IsNullOrEmpty(methodName))
        {
            Target.SendMessage(methodName);
        }
    }
}

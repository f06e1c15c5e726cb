using UnityEngine;

/// <summary>
/// One category entry of the rewards hub, named "00" + its category. A click greys it as the chosen
/// entry and switches the hub to its category.
/// </summary>
public class PVZ_myScholarship : NGUI_buttonBase
{
    public UISprite ico_BG;

    [HideInInspector]
    public int type;

    public void scholarshipinit(int i)
    {
        type = i;
        gameObject.name = "00" + i;
    }

    public override void DoClickEvent()
    {
        PVZ_scholarshipWindow hub = fatherWindow as PVZ_scholarshipWindow;
        if (hub == null)
        {
            return;
        }
        hub.shuaxin(type);
        ico_BG.color = new Color32(165, 165, 165, 255);
    }
}

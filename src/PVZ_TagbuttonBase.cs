/*
 * A tab button that switches its parent tab container to its own page. On click it asks the parent
 * NGUI_TapContentBase to change to this page, then refreshes the linked window's content according
 * to connectWindowName. For the VIP store tab it shows a yellow banner when the player's VIP has
 * expired or the grade is below 1. setTapPageState takes the normal or active sprite and text
 * color from the parent container. Both methods look up the parent lazily from the transform's
 * parent and do nothing if none is found.
 */
using UnityEngine;

public class PVZ_TagbuttonBase : NGUI_buttonBase
{
    public string connectWindowName;
    public NGUI_TapContentBase parentTapContent;
    public UISprite TapPage_image = null;
    [HideInInspector]
    public bool IsActiveTapPage = false;
    [HideInInspector]
    public NGUI_windowBase tapWindowObj;
	public PVZ_TagbuttonBase()
	{}
    public override void begin()
    {
        base.begin();

    }

    public virtual void setTapPageState()
    {
        if (parentTapContent == null)
        {
            // Found from the direct parent the first time it is needed, then kept.
            parentTapContent = transform.parent.GetComponent<NGUI_TapContentBase>();
        }
        if (parentTapContent == null)
        {
            return;
        }

        // The sprite and text color follow IsActiveTapPage, with values taken from the parent
        // container.
        if (!IsActiveTapPage)
        {
            TapPage_image.spriteName = parentTapContent.normalImageName;
            textLabel.color = parentTapContent.normalTextColor;
        }
        else
        {
            TapPage_image.spriteName = parentTapContent.activeImageName;
            textLabel.color = parentTapContent.activeTextColor;
        }
    }

    public override void DoClickEvent()
    {
        base.DoClickEvent();
        if (parentTapContent == null)
        {
            parentTapContent = transform.parent.GetComponent<NGUI_TapContentBase>();
        }
        if (parentTapContent == null)
        {
            return;
        }
        // The page switch happens before the content refresh below.
        parentTapContent.changeTapPage(this);

        // Each tab name selects a window type whose content is refreshed; tapWindowObj is cast to
        // that type.
        if ("PVZ_warehouse_TagWindowOrgs" == this.connectWindowName)
        {
            (tapWindowObj as PVZ_warehouse_TagWindowOrgs).contentBase.updateAllIndex(48);
        }
        else if (connectWindowName == "PVZ_warehouse_TagWindowTools")
        {
            (tapWindowObj as PVZ_warehouse_TagWindowTool).contentBase.updateAllIndex(9999);
        }
        else if (connectWindowName == "PVZ_warehouse_checkMaterialTools")
        {
            (tapWindowObj as PVZ_warehouse_checkMaterialTools).contentBase.updateAllIndex(9999);
        }
        else if (connectWindowName == "PVZ_warehouse_checkBoxTools")
        {
            (tapWindowObj as PVZ_warehouse_checkBoxTools).contentBase.updateAllIndex(9999);
        }
        else if (connectWindowName == "PVZ_warehouse_checkBookTools")
        {
            (tapWindowObj as PVZ_warehouse_checkBookTools).contentBase.updateAllIndex(9999);
        }
        else if (connectWindowName == "PVZ_store_TagWindowVip")
        {
            // The VIP tab counts as unavailable when the VIP end time is earlier than the current
            // timestamp, or when the grade is below 1.
            if ((game_manager.Player._VipTime - game_manager.GetTimeStamp() < 0) || game_manager.Player.VIP_grade < 1.0f)
            {
                string str = PVZ_XML_manager.getLanguageByName("@IOS_228");
                game_manager.CreateYellowBanner(str);
            }
            return;
            
        }
        else if (connectWindowName == "PVZ_warehouse_gem")
        {
            (tapWindowObj as PVZ_warehouse_gem).contentBase.updateAllIndex(9999);
        }
    }
}

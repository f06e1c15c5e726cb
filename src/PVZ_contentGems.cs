/*
 * Fills paged gem buttons from PVZ_WindowGemsChange.toolListCanUse. initAllButton gives each
 * button its own icon material. CreateButton first resets a slot to locked and invisible. It then
 * fills the slot when the index is within the list and otherwise unlocks it as an empty slot.
 */
using UnityEngine;

public class PVZ_contentGems : NGUI_contentBase1
{
	private PVZ_buttonMyTool_gems tmpButton;
	
	
	//override
	public override void initAllButton(GameObject each)
	{
		tmpButton = each.GetComponent<PVZ_buttonMyTool_gems>();
		// Each button needs its own material copy, because setting mainTexture on a shared
		// material would change every icon that uses it.
		tmpButton.ico.material = new Material( tmpButton.ico.material );
	}
	
	//override
	public override void CreateButton( int index, GameObject page, int buttonIndex )
	{
		GameObject buttonObj = page.transform.GetChild( buttonIndex ).gameObject;
		PVZ_buttonMyTool_gems button = buttonObj.GetComponent<PVZ_buttonMyTool_gems>();
		button.setFatherWindow(fatherWindow);
		PVZ_WindowGemsChange comTable = fatherWindow.GetComponent<PVZ_WindowGemsChange>();
		
		
		(button.toolName.gameObject.GetComponent<UILabel>()).alpha = 0;
		(button.price.gameObject.GetComponent<UILabel>()).alpha = 0;
		(button.ico.gameObject.GetComponent<UITexture>()).alpha = 0;
		
		// Six buttons fill a page, and integer division gives the page: index 13 goes to page 2.
		button.pageNum = (index/6);
		button.toolInfo = null;
		button.isLock = true;
		button.background.spriteName = "ico_back_lock";
		
		// With no list, the slot stays locked, transparent and without a tool.
		if( comTable.toolListCanUse == null )
		{
			return;
		}
		if( index < comTable.toolListCanUse.Count )
		{
            button.toolInfo = comTable.toolListCanUse[index];
            button.isLock = false;


			(button.toolName.gameObject.GetComponent<UILabel>()).alpha = 1;
			(button.price.gameObject.GetComponent<UILabel>()).alpha = 1;
			(button.ico.gameObject.GetComponent<UITexture>()).alpha = 1;
			
			
            button.ico.material.mainTexture = Resources.Load( "PVZ/texture/tool_ico/" + button.toolInfo.Get_img_id() ) as Texture2D;
			//产生tool的图标
			button.ico.enabled = false;
			button.ico.enabled = true;
			
			button.toolName.text = button.toolInfo.Get_name();
			// The label shows the amount after an "X", for example an amount of 5 gives "X5".
			button.price.text = "X" + button.toolInfo.Get_amount() + "";
			button.background.spriteName = "ico_back";

            
		}
		else if(comTable.toolListCanUse.Count <= index )
		{
            // Reached for every index past the end of the list: the slot is unlocked with the
            // normal background, but it has no tool and its labels and icon stay transparent.
            button.isLock = false;
			button.background.spriteName = "ico_back";
		}
	}
}

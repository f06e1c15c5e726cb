/*
 * Gem list button that loads its gem into the exchange window. A click sets tool1 to this gem and
 * tool2 to the tool with the next id, resets the count to 1, loads both icons, calls ChangeGems,
 * and shows the next and previous buttons.
 */
using UnityEngine;

public class PVZ_buttonMyTool_gems : NGUI_buttonBase
{
	
	
	
	public PVZ_Tool_info toolInfo;
	public bool isLock = false;
	
	public UITexture ico;
    public UILabel toolName;
    public UILabel price;
	public UISprite background;
	
	public UISprite mask = null;
	
	public int pageNum;
	
	private PVZ_Tool_info toolinfo_next = null;
	
	
	override public void DoClickEvent()
	{
		base.DoClickEvent();
		
		PVZ_WindowGemsChange comTable = PVZ_WindowGemsChange.instance;
		
		comTable.tool1 = toolInfo;
		// The target gem is the tool whose id is one higher, for example 36 then 37, and its icon
		// is image id plus one, so both ids must be consecutive.
		SetGemNext( toolInfo.Get_id() + 1 );


		comTable.count_gem = 1;
		comTable.toolIcos[0].material.mainTexture = Resources.Load(  "PVZ/texture/tool_ico/" + toolInfo.Get_img_id() ) as Texture2D; 
		comTable.toolIcos[1].material.mainTexture = Resources.Load(  "PVZ/texture/tool_ico/" + (toolInfo.Get_img_id() + 1) ) as Texture2D; 
		
		comTable.ChangeGems( toolInfo, toolinfo_next, 1 );
		comTable.buttonNextPre[0].gameObject.SetActive( true );
		comTable.buttonNextPre[1].gameObject.SetActive( true );
		
	}
	
	
	public void SetGemNext( int id )
	{
		// Also writes the result into the shared window's tool2, so both places hold the same
		// reference.
		toolinfo_next = PVZ_Tool_manager.getToolInfoByID( id );
		PVZ_WindowGemsChange.instance.tool2 = toolinfo_next;
	}
	
	public PVZ_Tool_info GetGemNext( )
	{
		return toolinfo_next;
	}

}

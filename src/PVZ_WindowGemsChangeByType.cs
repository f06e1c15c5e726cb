/*
 * Filter window that chooses which gem type a PVZ_WindowGemsChange lists. For each recognised
 * button it stores the type in fwin.CurGemType, rebuilds the usable tool list for that type, then
 * refreshes the item view. The refresh comes last so that the view reads the rebuilt list. fwin
 * must be assigned before any button is pressed, and unrecognised names get only the base
 * handling.
 */
using UnityEngine;

public class PVZ_WindowGemsChangeByType : NGUI_windowBase
{
	public PVZ_WindowGemsChange fwin;
	
	

    /// <summary>
    /// Adds nothing to the base start-up.
    /// </summary>
    protected override void begin()
    {
        base.begin();
    }
	override public void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		// "GemAll" stores and filters by the value 99999 rather than one of the gem constants.
		if( gameObjName == "GemAll" )
		{
			fwin.CurGemType = 99999;
			fwin.InitToolListCanUseByChooseType(99999);
			fwin.RefreshToolItem();
		}
		else if( gameObjName == "Gem36" )
		{
			// Buttons "Gem36" to "Gem44" map one-to-one, in order, to nine gem constants; each
			// branch repeats the same three calls.
			fwin.CurGemType = PVZ_warehouse_tool_type.redGem;
			fwin.InitToolListCanUseByChooseType(PVZ_warehouse_tool_type.redGem);
			fwin.RefreshToolItem();
		}
		else if( gameObjName == "Gem37" )
		{
			fwin.CurGemType = PVZ_warehouse_tool_type.greenGem;
			fwin.InitToolListCanUseByChooseType(PVZ_warehouse_tool_type.greenGem);
			fwin.RefreshToolItem();
		}
		else if( gameObjName == "Gem38" )
		{
			fwin.CurGemType = PVZ_warehouse_tool_type.yanjingGem;
			fwin.InitToolListCanUseByChooseType(PVZ_warehouse_tool_type.yanjingGem);
			fwin.RefreshToolItem();
		}
		else if( gameObjName == "Gem39" )
		{
			fwin.CurGemType = PVZ_warehouse_tool_type.blueGem;
			fwin.InitToolListCanUseByChooseType(PVZ_warehouse_tool_type.blueGem);
			fwin.RefreshToolItem();
		}
		else if( gameObjName == "Gem40" )
		{
			fwin.CurGemType = PVZ_warehouse_tool_type.whiteGem;
			fwin.InitToolListCanUseByChooseType(PVZ_warehouse_tool_type.whiteGem);
			fwin.RefreshToolItem();
		}
		else if( gameObjName == "Gem41" )
		{
			fwin.CurGemType = PVZ_warehouse_tool_type.lightGem;
			fwin.InitToolListCanUseByChooseType(PVZ_warehouse_tool_type.lightGem);
			fwin.RefreshToolItem();
		}
		else if( gameObjName == "Gem42" )
		{
			fwin.CurGemType = PVZ_warehouse_tool_type.blackGem;
			fwin.InitToolListCanUseByChooseType(PVZ_warehouse_tool_type.blackGem);
			fwin.RefreshToolItem();
		}
		else if( gameObjName == "Gem43" )
		{
			fwin.CurGemType = PVZ_warehouse_tool_type.purpleGem;
			fwin.InitToolListCanUseByChooseType(PVZ_warehouse_tool_type.purpleGem);
			fwin.RefreshToolItem();
		}
		else if( gameObjName == "Gem44" )
		{
			fwin.CurGemType = PVZ_warehouse_tool_type.tianheGem;
			fwin.InitToolListCanUseByChooseType(PVZ_warehouse_tool_type.tianheGem);
			fwin.RefreshToolItem();
		}
	}
}

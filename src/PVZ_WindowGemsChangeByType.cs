using UnityEngine;

/// <summary>
/// Category picker for the gem exchange window; each button sets the category on fwin, rebuilds its
/// usable list, then redraws.
/// </summary>
public class PVZ_WindowGemsChangeByType : NGUI_windowBase
{
	public PVZ_WindowGemsChange fwin;
	
	

    protected override void begin()
    {
        base.begin();
    }
	override public void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		// 99999 is the "all" category; the others pass the number in the button name (Gem36 to
		// Gem44). The three steps keep this order so the redraw sees the new list.
		if( gameObjName == "GemAll" )
		{
			fwin.CurGemType = 99999;
			fwin.InitToolListCanUseByChooseType(99999);
			fwin.RefreshToolItem();
		}
		else if( gameObjName == "Gem36" )
		{
			fwin.CurGemType = 36;
			fwin.InitToolListCanUseByChooseType(36);
			fwin.RefreshToolItem();
		}
		else if( gameObjName == "Gem37" )
		{
			fwin.CurGemType = 37;
			fwin.InitToolListCanUseByChooseType(37);
			fwin.RefreshToolItem();
		}
		else if( gameObjName == "Gem38" )
		{
			fwin.CurGemType = 38;
			fwin.InitToolListCanUseByChooseType(38);
			fwin.RefreshToolItem();
		}
		else if( gameObjName == "Gem39" )
		{
			fwin.CurGemType = 39;
			fwin.InitToolListCanUseByChooseType(39);
			fwin.RefreshToolItem();
		}
		else if( gameObjName == "Gem40" )
		{
			fwin.CurGemType = 40;
			fwin.InitToolListCanUseByChooseType(40);
			fwin.RefreshToolItem();
		}
		else if( gameObjName == "Gem41" )
		{
			fwin.CurGemType = 41;
			fwin.InitToolListCanUseByChooseType(41);
			fwin.RefreshToolItem();
		}
		else if( gameObjName == "Gem42" )
		{
			fwin.CurGemType = 42;
			fwin.InitToolListCanUseByChooseType(42);
			fwin.RefreshToolItem();
		}
		else if( gameObjName == "Gem43" )
		{
			fwin.CurGemType = 43;
			fwin.InitToolListCanUseByChooseType(43);
			fwin.RefreshToolItem();
		}
		else if( gameObjName == "Gem44" )
		{
			fwin.CurGemType = 44;
			fwin.InitToolListCanUseByChooseType(44);
			fwin.RefreshToolItem();
		}
	}
}

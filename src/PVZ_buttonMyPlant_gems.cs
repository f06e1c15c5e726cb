/*
 * Plant button that hands its plant to the plant genius window. On click, it finds the plant's
 * position in the warehouse list with IndexOf, stores it as curPlantPosIndex, loads that window's
 * data by plant id, and hides its parent window.
 */
using UnityEngine;

public class PVZ_buttonMyPlant_gems : NGUI_buttonBase
{
	public UITexture ico_UItexture;
	public UIFilledSprite HpBar;
	public UISprite HpBarBack;
	public GameObject[] ico_InIco = new GameObject[3];
	public bool isLock = true;
	public PVZ_organisms_info Orginfo;
	public bool choosed;
	public UISprite mask;
	public int windowflag;
	public UISprite background = null;

	/// <summary>
	/// Page index; it is read and written only through getPageNum and setPageNum.
	/// </summary>
	private int pageNum;
	
	public int DragState = 0;
	
	//override
	public override void DoClickEvent()
	{
		base.DoClickEvent();
		
		// A slot with no plant gets only the base click handling.
		if( Orginfo == null )
		{
		    return;	
		}
		// IndexOf returns -1 when the plant is not in the list, and that value is passed on
		// unchanged.
		int index = pvz_wareHouseManager.getOrgList().IndexOf( Orginfo );
		PVZ_window_plantGenius geniusWindow = PVZ_window_plantGenius.instance;
        geniusWindow.curPlantPosIndex = index;
        geniusWindow.InitNeedData( Orginfo.Get_id() );
		base.fatherWindow.hideWindow();
	}
	
	public int getPageNum()
    {
        return pageNum;
    }
    public void setPageNum( int pageNum )
    {
        this.pageNum = pageNum;
    }

}

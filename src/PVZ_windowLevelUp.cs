/*
 * Shows the plants that levelled up after a battle. Opening the window asks for a warehouse
 * update; the node-14 reply refreshes the after-battle plant list, fills one row in the tutorial
 * or one per assailant otherwise, then runs each row's level-up. initOrgInfo must run before that
 * reply arrives, since it resets the shared level-up list and the button list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVZ_windowLevelUp : NGUI_windowBase {
    public PVZ_contentLevelUp contentBase;
    public List<PVZ_buttonLevelUpPlant> buttonlist;

    public UIButton sure;
    public UIButton share_bt;
	public PVZ_windowLevelUp()
	{
		
	}
	// Use this for initialization
    protected override void begin()
    {
        base.begin();
        // Clears the static clicked flag on the battle drop tool each time this window opens.
        PVZ_buttonBattleDropTool.clicked = false;
        game_manager.CheckShowShareButton(sure.transform, share_bt.transform, false);
    }
	
	public override void OnStartAnimComplete ()
	{
		if(game_manager.Player.newPlayer_win!=null&&game_manager.Player.newPlayer_win.STEP==10)
		{
			game_manager.Player.newPlayer_win.MoveNextStep();
			game_manager.Player.newPlayer_win.refresh();
		}
		pvz_wareHouseManager.SendupdateWareHouseRequie(this);
	}
	public override void Event_NetMessage (PVZ_netNode_ctrl netNode, net_state state)
	{
		base.Event_NetMessage (netNode, state);
		
		if(netNode.ID==14)
		{
			
			pvz_wareHouseManager.updateWareHouse(netNode);
			PVZ_battlemanager.afterBattleOrgList=pvz_wareHouseManager.getAllOrgfromWareHouseXML(true);
			
			if(game_manager.Player.newPlayer_win!=null)
			{
				contentBase.showAllButton();
				contentBase.init(1);
			}
			else
			{
				contentBase.showAllButton();
				contentBase.init(PVZ_battlemanager.jsonData.assailants.Count);
			}
			
			// buttonlist is refilled after init; the loop only covers rows added by then.
			foreach(PVZ_buttonLevelUpPlant button in buttonlist)
			{
				button.doLevelUp();
			}
		}
		
	}
	
	public override void OnBeginclosewindow ()
	{
		base.OnBeginclosewindow ();
		contentBase.hideAllButton();
	}
	
	

	public void initOrgInfo()
	{
		PVZ_battlemanager.levelUpOrgList=new List<levelupObj>();
		buttonlist=new List<PVZ_buttonLevelUpPlant>();
		contentBase.fatherWindow=this;
		contentBase.hideAllButton();

	}
}

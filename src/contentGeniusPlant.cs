/*
 * Fills the slots of a paged plant list from PVZ_windowGeniusPlantWarehouse.myPlantList. Each slot
 * is reset to a locked, empty look, then filled with a plant, left open and empty, or kept locked.
 * Finally it gets badges for plants in a garden, arena or territory.
 */
using UnityEngine;

public class contentGeniusPlant : NGUI_contentBase1 {

	public override void initAllButton(GameObject each){
		// Each button gets its own Material copy, so setting one icon's mainTexture does not
		// change the others.
		PVZ_buttonMyPlant_gems button = each.GetComponent<PVZ_buttonMyPlant_gems>();

		//独立创建Material
		button.ico_UItexture.material = new Material(button.ico_UItexture.material);
	}
	
	public override void CreateButton(int index , GameObject page , int buttonIndex ){

		GameObject triggerButtonGO = page.transform.GetChild(buttonIndex).gameObject;
		PVZ_buttonMyPlant_gems buttonCtr = triggerButtonGO.GetComponent<PVZ_buttonMyPlant_gems>();

		buttonCtr.windowflag = 1;
		buttonCtr.setFatherWindow(fatherWindow);

		PVZ_windowGeniusPlantWarehouse	OwindowGenius = fatherWindow.GetComponent<PVZ_windowGeniusPlantWarehouse>();
		// Twelve buttons per page: index 25 gives page 2.
		buttonCtr.setPageNum(index / 12);
		
		// Every call starts from the locked look, so nothing set for another plant stays on the
		// slot.
		buttonCtr.Orginfo = null;
		buttonCtr.isLock = true;		
		buttonCtr.HpBar.alpha = 0;
		buttonCtr.HpBarBack.alpha = 0;
		buttonCtr.ico_UItexture.color = new Color32(255,255,255,0);
		buttonCtr.textLabel.alpha = 0;
		buttonCtr.background.spriteName = "ico_back_lock";
		buttonCtr.background.color = new Color32(255,255,255,255);

		// E.g. with 3 plants and org_num 5, indices 0 to 2 show plants, 3 and 4 are open but
		// empty, and 5 onward stay locked.
		if(index < OwindowGenius.myPlantList.Count){	
			
			buttonCtr.Orginfo = OwindowGenius.myPlantList[index];
			buttonCtr.isLock = false;
			buttonCtr.HpBar.alpha = 1;
			buttonCtr.ico_UItexture.alpha = 1;
			buttonCtr.textLabel.alpha = 1;
			buttonCtr.HpBarBack.alpha = 1;
			
			buttonCtr.ico_UItexture.material.mainTexture = (Resources.Load("PVZ/texture/org_ico/"+
				(buttonCtr.Orginfo.Get_img_id().ToString()))) as Texture2D;
			buttonCtr.textLabel.text = "Lv." + buttonCtr.Orginfo.Get_Grade();
			
			buttonCtr.HpBar.fillAmount = (float)(buttonCtr.Orginfo.Get_Hp()/buttonCtr.Orginfo.Get_Hp_max());
			buttonCtr.background.spriteName = "ico_back";
			buttonCtr.background.color = PVZ_organisms_manager.get_qualityColor(OwindowGenius.myPlantList[index].Get_quality_name());
			
			// A plant with 0 hp gets a red icon.
			if(buttonCtr.Orginfo.Get_Hp() == 0){buttonCtr.ico_UItexture.color = new Color(1f,0f,0f,1f);}
		}else if(OwindowGenius.myPlantList.Count <= index && index < OwindowGenius.org_num){
			buttonCtr.isLock = false;
			buttonCtr.background.spriteName = "ico_back";
			buttonCtr.background.color = new Color32(255,255,255,255);
		}
		
		buttonCtr.GetComponent<UIButton>().resetButton();
		
		// All three badges are hidden before the checks below, and a slot without a plant returns
		// with none shown.
		if(buttonCtr.ico_InIco[0] != null)
		{
			buttonCtr.ico_InIco[0].transform.localScale = Vector3.zero;
		}
		if(buttonCtr.ico_InIco[1] != null)
		{
			buttonCtr.ico_InIco[1].transform.localScale = Vector3.zero;
		}
		if(buttonCtr.ico_InIco[2] != null)
		{
			buttonCtr.ico_InIco[2].transform.localScale = Vector3.zero;
		}
		
		if(buttonCtr.Orginfo == null)
		{
			return;
		}
		
		// Badge 0 marks a plant with a non-zero garden id; each badge is shown if it already
		// exists or created the first time it is needed.
		if(buttonCtr.Orginfo.Get_gardenID() != 0)
		{
			if(buttonCtr.ico_InIco[0] != null)
			{
				buttonCtr.ico_InIco[0].transform.localScale = Vector3.one;
			}
			else
			{
				buttonCtr.ico_InIco[0] = NGUI_manager.CreatePlantIco_ico(0,buttonCtr.gameObject);
			}
		}
		
		// Badge 1 marks plants listed in InArenaOrgList and badge 2 those in InTerritoryOrgList; a
		// null list shows no badge.
		if(pvz_wareHouseManager.InArenaOrgList != null)
		{
			foreach(int orgId in pvz_wareHouseManager.InArenaOrgList)
			{
				if(buttonCtr.Orginfo.Get_id() == orgId)
				{
					if(buttonCtr.ico_InIco[1] != null)
					{
						buttonCtr.ico_InIco[1].transform.localScale = Vector3.one;
					}
					else
					{
						buttonCtr.ico_InIco[1] = NGUI_manager.CreatePlantIco_ico(1,buttonCtr.gameObject);
					}
					break;
				}
			}
		}

		if(pvz_wareHouseManager.InTerritoryOrgList != null)
		{
			foreach(int orgId in pvz_wareHouseManager.InTerritoryOrgList)
			{
				if(buttonCtr.Orginfo.Get_id() == orgId)
				{
					if(buttonCtr.ico_InIco[2] != null)
					{
						buttonCtr.ico_InIco[2].transform.localScale = Vector3.one;
					}
					else
					{
						buttonCtr.ico_InIco[2] = NGUI_manager.CreatePlantIco_ico(2,buttonCtr.gameObject);
					}
					break;
				}
			}
		}		
	}
}

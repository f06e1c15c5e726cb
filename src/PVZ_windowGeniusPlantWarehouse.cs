/*
 * Window that lists the player's plants in a scrolling content area. On start it runs the base
 * set-up, then loadOrgItem. That method links the content to this window, caches the warehouse
 * plant list and storage count, and initialises the content with 48. The next and previous buttons
 * scroll the content down and up.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVZ_windowGeniusPlantWarehouse : NGUI_windowBase
{
	
	
	
	
    public GameObject next_btn; //下一页
    public GameObject prev_btn; //前一页
    public List<PVZ_organisms_info> myPlantList;

    //以下为滚动界面按钮生产相关组件--------------------------------------
    public NGUI_contentBase1 contentBase;//滚动界面 content
    public PVZ_buttonMyPlant button;
    //prefab
    public int org_num;//可以使用的数量


    public int pageNum;
	
	
	
	
	
    protected override void begin()
    {
        base.begin();
        loadOrgItem();
    }
	
	override public void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		if (gameObjName.Equals("next_btn"))
        {
            this.contentBase.moveDown();
        }
        else if (gameObjName.Equals("prev_btn"))
        {
            this.contentBase.moveUp();
        }
	}


    //加载植物可调换位置初始化
    public void loadOrgItem()
    {
        // The content's fatherWindow is set before init, so the buttons that init builds can
        // already reach this window.
        this.contentBase.fatherWindow = this;
        //获得 玩家可用的 植物数据
        //读入可交换的植物数量有几个
        myPlantList = pvz_wareHouseManager.getOrgList();
        org_num = pvz_wareHouseManager.getStorage_org_num();
        this.contentBase.init( 48 );
    }

}

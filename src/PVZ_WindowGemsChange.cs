/*
 * Runs a gem-exchange window that turns a stack of one gem into fewer gems of a higher level in
 * the same colour line. Opening the window requests the warehouse; the reply fills a scrollable
 * gem list and reveals it. The fields tool1 and tool2 hold the source gem and the target gem. Each
 * change of target level or quantity recalculates mNumReduce, mNumAdd and money_cost, which the
 * compound button sends to the server. The exchange reply then updates the local warehouse and
 * money, and resets the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVZ_WindowGemsChange : NGUI_windowBase
{
    public enum GemGenre
    {
        red,
        green,
        yanjing,
        blue,
        white,
        light,
        black,
        purple,
        tianhe
    }
    //普通宝石可替换的数量
	public static int ExchangeNum = 5;
    /// <summary>
    /// Ratio used in place of ExchangeNum for the step above a colour's first gem: 20 first-level
    /// gems make one gem of the next level, and each later step takes 5.
    /// </summary>
    public static int ExchangeNum1 = 20;
    /// <summary>
    /// Each pair is the first and last item id of one colour line, both inclusive, so every colour
    /// spans 11 consecutive ids and the level above id n is n + 1.
    /// </summary>
    public static int[] redGems = new int[] { 885, 895 };
    public static int[] greenGems = new int[] {896, 906};
    public static int[] yanjingGems = new int[] {907, 917};
    public static int[] blueGems = new int[] {918, 928};
    public static int[] whiteGems = new int[] {929, 939};
    public static int[] lightGems = new int[] {940, 950};
    public static int[] blackGems = new int[] {951, 961 };
    public static int[] purpleGems = new int[] {962, 972 };
    public static int[] tianheGems = new int[] {973, 983 };

	/// <summary>
	/// Per-step gold prices indexed by a step's offset within its colour line, read by
	/// CalculateMoney. Offsets of upgradable gems run 0 to 9, so ten entries cover every step.
	/// </summary>
	public static long[] costMoney = new long[10];
	
    public UITexture[] toolIcos;
    public UILabel[] toolNums;
    public UILabel[] toolNames;
    public UILabel costMoney_lb;
    public UILabel numAdd_lb;
    public NGUI_buttonBase[] buttonNextPre;
    public NGUI_contentBase1 contentBase;
    public NGUI_buttonBase buttonHelp;
    public List<PVZ_Tool_info> myToolList;
    public List<PVZ_Tool_info> toolListCanUse;
    public static PVZ_WindowGemsChange instance;
    public PVZ_Tool_info tool1;
    public PVZ_Tool_info tool2;
    //当前的宝石类型, 如果是99999则按所有宝石显示
    public int CurGemType = 99999;
    public NGUI_buttonBase buttonChangeType;
    //下一级宝石一次合成数量
    private int mNumReduce;
    private int mNumAdd;
    //当前宝石数量
    public int count_gem = 1;
    //合成的金币
    private long money_cost =0;
    //是否是首次打开
    private bool firstOpen = true;

    /// <summary>
    /// Publishes the live window through the static instance field.
    /// </summary>
    protected override void  Awake()
    {
        base.Awake();
        instance = this;
    }
	
    // 开始这个窗口时会被调用
    protected override void  begin()
    {
        base.begin();
        pvz_wareHouseManager.SendupdateWareHouseRequie(this);
        if (firstOpen == true)
        {
            for (int i = 0; i < toolIcos.Length; i++)
            {
                // Each icon gets its own material copy once, so later texture changes on one icon
                // do not show on the other icons that share the original material.
                toolIcos[i].material = new Material(toolIcos[i].material);
                toolIcos[i].material.mainTexture = Resources.Load("PVZ/NewTexture/WindowGemsChange/daoju")as Texture2D;
            }
            firstOpen = false;
        }
        InitPanel();
        HideContent(true);
        // Keeps the plant window alive but hidden while this window is open; OnOverAnimComplete
        // shows it again after the closing animation.
        PVZ_window_plantGenius.instance.DestroyWhenClose = false;
        PVZ_window_plantGenius.instance.hideWindow();
    }
    public override void OnOverAnimComplete()
    {
        base.OnOverAnimComplete();
        PVZ_window_plantGenius.instance.showWindow();
    }
    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);

        if (gameObjName == "BtNextGem")
        {
            // count_gem is how many levels tool2 sits above tool1, so the target id is always
            // tool1's id plus count_gem. Stepping stops once tool2 is the last id of its colour.
            if (IsLastGem(tool2) == false)
            {
                count_gem++;
                SetGemNext(tool1.Get_id() + count_gem);
                ChangeGems(tool1, tool2, count_gem);
            }
        }
        else if (gameObjName == "BtPreGem")
        {
            // Keeps the target at least one level above the source.
            if (count_gem >= 2)
            {
                count_gem--;
                SetGemNext(tool1.Get_id() + count_gem);
                ChangeGems(tool1, tool2, count_gem);
            }
        }
        else if (gameObjName == "ButtonCompound")
        {
            if (tool1 == null)
            {
                game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@PVZ_WindowGemsChange9"));
                return;
            }
            // mNumReduce may exceed the stock, because CalculateNums falls back to one output gem,
            // so the amount is checked again here before any gold check or request.
            if (IsEnoughTool(tool1, mNumReduce) == true)
            {
                if (money_cost > game_manager.Player.Money)
                {
                    game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@PVZ_WindowGemsChange7"));
                    return;
                }
                // Request parameters are, in order: target gem id, source gem id and output
                // quantity. The reply comes back to Event_NetMessage as net node 1100.
                string p = PVZ_networkManager.ServerPath +
                    "/pvz/index.php/amf/api?m=shop&a=gemExchange&par[]=" + tool2.Get_id() +
                    "&par[]=" + tool1.Get_id() +
                    "&par[]=" + mNumAdd + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
                PVZ_netNode_ctrl netnode; netnode = PVZ_networkManager.createNetNode(this, "gemExchange", 1100, p);
                PVZ_networkManager.setFullScreentLoading(false);
                PVZ_networkManager.CleanNetNodeList();
                PVZ_networkManager.addNetNodeToList(netnode);
                PVZ_networkManager.beginNetNodeList();
            }
            else
            {
                game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@PVZ_WindowGemsChange5"));
            }
        }
        else if (gameObjName == "BtPlusGem")
        {
            if (tool1 == null || tool2 == null)
            {
                return;
            }
			int numReduce;
			// Works out the cost of one more output gem; the count changes only if tool1's stock
			// covers it.
			CalculateNums(out numReduce, count_gem, tool1.Get_id(), mNumAdd+1);
			if(IsCanChangeNumAdd(numReduce, mNumAdd+1))
			{
				mNumAdd++;
                mNumReduce = numReduce;
				ChangeLabelnPic(tool1, tool2);
                money_cost = CalculateMoney(tool1.Get_id(),tool2.Get_id(),mNumAdd, WhichGemGenre(tool1.Get_type()));
			}

        }
        else if (gameObjName == "BtMinusGem")
        {
            if (tool1 == null || tool2 == null)
            {
                return;
            }
			int numReduce;
			// Same as the plus button, but IsCanChangeNumAdd also keeps the output quantity at 1
			// or more.
			CalculateNums(out numReduce, count_gem, tool1.Get_id(), mNumAdd-1);
			if(IsCanChangeNumAdd(numReduce, mNumAdd-1))
			{
				mNumAdd--;
                mNumReduce = numReduce;
				ChangeLabelnPic(tool1, tool2);
                money_cost = CalculateMoney(tool1.Get_id(),tool2.Get_id(),mNumAdd, WhichGemGenre(tool1.Get_type()));
			}
        }
        else if (gameObjName == "BtGetGems")
        {
            GameObject win = NGUI_manager.openWindow("PVZ_windowStore",null);
			PVZ_windowStore storeWindow = win.GetComponent<PVZ_windowStore>();
			storeWindow.isOpenFromWindowMain = false;
        }
        else if (gameObjName == "helpButton")
        {
            PVZ_windowGemsChangeHelpTips win=NGUI_manager.openWindow("PVZ_windowGemsChangeHelpTips",null).GetComponent<PVZ_windowGemsChangeHelpTips>();
            win.transform.parent=buttonHelp.transform.parent;
        }
        else if (gameObjName == "ButtonGemByType")
        {
            PVZ_WindowGemsChangeByType win = NGUI_manager.openWindow("PVZ_WindowGemsChangeByType", null).GetComponent<PVZ_WindowGemsChangeByType>();
            win.fwin = this;
        }
    }
    public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
    {
        base.Event_NetMessage(netNode, state);
        print(netNode.netNode.text);
        if (!checkReturnData(netNode))
        {
            return;
        }
        // ID 14 is the warehouse reply requested in begin. Both branches act only on nodes created
        // by this window.
        if (netNode.ID == 14 && netNode.GetFather()==this)
        {
            pvz_wareHouseManager.updateWareHouse(netNode);
            loadToolItem();
            HideContent(false);
            InitToolListCanUseByChooseType(CurGemType);
            RefreshToolItem();
        }
        else if(netNode.ID == 1100 && netNode.GetFather()==this)
        {
            // The server's integer reply is passed to addFindTool together with the target gem id.
            // The local gold and source stock are then reduced by the amounts that were sent.
            int iResult = (int)PVZ_XML_manager.GetValue(netNode.netNode.text);
			//兑换前多加了或有之前灰现有的, 所以需要再计算下
			pvz_wareHouseManager.addFindTool(tool2.Get_id(), iResult);
            game_manager.Player.Money -= money_cost;
            game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@PVZ_WindowGemsChange6", tool2.Get_name(), mNumAdd.ToString(), string.Empty, string.Empty, string.Empty), 1.8f);
            // tool1 and tool2 are still used here and in the banner above, so InitPanel, which
            // clears them, has to come after these steps.
            pvz_wareHouseManager.RemoveToolInfoFromToolWareHouseList(tool1, mNumReduce);
            pvz_wareHouseManager.SortToolsById();
            // The content is re-indexed from the full gem list, and the list is then filtered
            // again by CurGemType before the visible items reload.
            InitToolListCanUse();
            contentBase.ResetButtons();
            contentBase.updateAllIndex(toolListCanUse.Count);
            InitPanel();
            InitToolListCanUseByChooseType(CurGemType);
            RefreshToolItem();
        }
    }
    //加载列表
    public void loadToolItem()
    {
        contentBase.fatherWindow = this;
        InitToolListCanUse();
        contentBase.init(toolListCanUse.Count);
    }

    //刷新列表
    public void RefreshToolItem()
    {
        contentBase.ReloadItems(toolListCanUse.Count);
    }
    //初始化面板， 开始打开窗口时就会调用
    private void InitPanel()
    {
        for (int i = 0; i < 2; i++)
        {
            toolNames[i].text = string.Empty ;
            toolNums[i].text = string.Empty;
            buttonNextPre[i].gameObject.SetActive(false);
            toolIcos[i].material.mainTexture = Resources.Load("PVZ/NewTexture/WindowGemsChange/daoju") as Texture2D;
        }
        costMoney_lb.text = "0";
        numAdd_lb.text = "0";
		tool1 =null;
		tool2 = null;
    }

    //初始化 ToolListCanUse
    public void InitToolListCanUse()
    {
        // Lists every gem except the last level of each colour, since those cannot be exchanged
        // upward.
        myToolList = pvz_wareHouseManager.getToolList();
        toolListCanUse = new List<PVZ_Tool_info>();
        foreach (PVZ_Tool_info ToolInfo in myToolList)
        {
            if (PVZ_warehouse_gem.IsGem(ToolInfo.Get_type()) 
                && ToolInfo.Get_id() != redGems[1] && ToolInfo.Get_id() != greenGems[1] && ToolInfo.Get_id() != yanjingGems[1]
                && ToolInfo.Get_id() != blueGems[1] && ToolInfo.Get_id() != whiteGems[1] && ToolInfo.Get_id() != lightGems[1]
                && ToolInfo.Get_id() != blackGems[1] && ToolInfo.Get_id() != purpleGems[1] && ToolInfo.Get_id() != tianheGems[1])
            {
                    toolListCanUse.Add(ToolInfo);

            }
            
        }
    }

    //根据宝石类型初始化 ToolListCanUse
    public void InitToolListCanUseByChooseType(int _type)
    {
        // 99999 means "all gems". Any type not matched below, including the default CurGemType,
        // also shows all gems and sets the "all" label.
        int endId = 99999;
        switch (_type)
        {
            case (PVZ_warehouse_tool_type.redGem):
                endId = redGems[1];
                buttonChangeType.textLabel.text = PVZ_XML_manager.getLanguageByName("@Gems36");
                break;
            case (PVZ_warehouse_tool_type.greenGem):
                endId = greenGems[1];
                buttonChangeType.textLabel.text = PVZ_XML_manager.getLanguageByName("@Gems37");
                break;
            case (PVZ_warehouse_tool_type.yanjingGem):
                endId = yanjingGems[1];
                buttonChangeType.textLabel.text = PVZ_XML_manager.getLanguageByName("@Gems38");
                break;
            case (PVZ_warehouse_tool_type.blueGem):
                endId = blueGems[1];
                buttonChangeType.textLabel.text = PVZ_XML_manager.getLanguageByName("@Gems39");
                break;
            case (PVZ_warehouse_tool_type.whiteGem):
                endId = whiteGems[1];
                buttonChangeType.textLabel.text = PVZ_XML_manager.getLanguageByName("@Gems40");
                break;
            case (PVZ_warehouse_tool_type.lightGem):
                endId = lightGems[1];
                buttonChangeType.textLabel.text = PVZ_XML_manager.getLanguageByName("@Gems41");
                break;
            case (PVZ_warehouse_tool_type.blackGem):
                endId = blackGems[1];
                buttonChangeType.textLabel.text = PVZ_XML_manager.getLanguageByName("@Gems42");
                break;
            case (PVZ_warehouse_tool_type.purpleGem):
                endId = purpleGems[1];
                buttonChangeType.textLabel.text = PVZ_XML_manager.getLanguageByName("@Gems43");
                break;
            case (PVZ_warehouse_tool_type.tianheGem):
                endId = tianheGems[1];
                buttonChangeType.textLabel.text = PVZ_XML_manager.getLanguageByName("@Gems44");
                break;
            default:
                endId = 99999;
                buttonChangeType.textLabel.text = PVZ_XML_manager.getLanguageByName("@GemsAll");
                break;

        }
        if (endId == 99999)
        {
            InitToolListCanUse();
            return;
        }
        myToolList = pvz_wareHouseManager.getToolList();
        toolListCanUse = new List<PVZ_Tool_info>();
        foreach (PVZ_Tool_info ToolInfo in myToolList)
        {
            // Keeps gems of the chosen type only, leaving out that colour's last level.
            if (ToolInfo.Get_type() == _type && ToolInfo.Get_id() != endId)
            {
                toolListCanUse.Add(ToolInfo);
            }
        }
    }
	
	public void ChangeGems(PVZ_Tool_info toolReduce, PVZ_Tool_info toolAdd, int count)
	{	
		//计算由count级宝石能合成toolAdd级宝石相应的数量
		CalculateNums(out mNumReduce, out mNumAdd, toolReduce.Get_amount(), count, toolReduce.Get_id());
		ChangeLabelnPic(toolReduce, toolAdd);
        money_cost = CalculateMoney(toolReduce.Get_id(),toolAdd.Get_id(),mNumAdd, WhichGemGenre(toolReduce.Get_type()));

	}
	private void ChangeLabelnPic(PVZ_Tool_info toolReduce, PVZ_Tool_info toolAdd)
	{
		toolNums[0].text = mNumReduce.ToString();
		toolNums[1].text = mNumAdd.ToString();

        toolNames[0].text = toolReduce.Get_name();
        toolNames[1].text = toolAdd.Get_name();

		// Only the target icon is reloaded, from its image id; the source icon keeps its current
		// texture.
		toolIcos[1].material.mainTexture = Resources.Load("PVZ/texture/tool_ico/" + toolAdd.Get_img_id().ToString()) as Texture2D;
	}

    //根据两种宝石以及数量类型计算兑换的数量
    private void CalculateNums(out int numReduce, out int numAdd, int toolAmount, int count, int toolReduceId)
    {
        int count1 = 1;

        //彩宝的宝石兑换比
        if (toolReduceId != redGems[0] && toolReduceId != greenGems[0] && toolReduceId != yanjingGems[0]
                && toolReduceId != blueGems[0] && toolReduceId != whiteGems[0] && toolReduceId != lightGems[0]
                && toolReduceId != blackGems[0] && toolReduceId != purpleGems[0] && toolReduceId != tianheGems[0])
        {
            // Example: 60 gems, count 1 gives count1 5, numAdd 12, numReduce 60. With 3 gems
            // numAdd falls back to 1 and numReduce is 5, more than the stock, which IsEnoughTool
            // then rejects.
            count1 = (int)Mathf.Pow(ExchangeNum, count);
            if ((toolAmount / count1) >= 1)
            {
                numAdd = toolAmount / count1;
            }
            else
                numAdd = 1;
            numReduce = numAdd * count1;
            numAdd_lb.text = numAdd.ToString();
        }
        //普通宝石的兑换比
        else
        {
            // From a first-level gem, the first step costs ExchangeNum1 and each later step costs
            // ExchangeNum. Example: 250 gems, count 2 gives count1 5; 250/20 = 12 and 12/5 = 2, so
            // numAdd is 2 and numReduce is 2*5*20 = 200.
            count1 = (int)Mathf.Pow(ExchangeNum, count - 1);
            if ((toolAmount / ExchangeNum1 / count1) >= 1)
            {
                numAdd = toolAmount / ExchangeNum1 / count1;
            }
            else
                numAdd = 1;
            numReduce = numAdd * count1 * ExchangeNum1;
            numAdd_lb.text = numAdd.ToString();
        }
    }

    //合成时手动增减数量可以通过这个函数改变数量计算相应的金币
    private void CalculateNums(out int numReduce, int count, int toolReduceId, int numWantAdd)
    {
        int count1 = 1;


        if (IsFirstGem(toolReduceId) == false)
        {
            count1 = (int)Mathf.Pow(ExchangeNum, count);
            numReduce = count1 * numWantAdd;
            if (IsCanChangeNumAdd(numReduce, numWantAdd))
            {
                numAdd_lb.text = numWantAdd.ToString();
            }
        }
        else
        {
            count1 = (int)Mathf.Pow(ExchangeNum, count - 1);
            numReduce = count1 * ExchangeNum1 * numWantAdd;
            if (IsCanChangeNumAdd(numReduce, numWantAdd))
            {
                numAdd_lb.text = numWantAdd.ToString();
            }
        }
    }

    //计算合成两种宝石金币
    private long CalculateMoney(int toolReduceId, int toolAddId, int toolAddNum, GemGenre gemGenre)
    {
        // The offset of the source gem within its colour line, counted from that colour's first
        // id. Yanjing, and any genre not listed, uses the yanjing range.
        int idIndexMin;
        if(gemGenre == GemGenre.red)
        {
            idIndexMin = toolReduceId - redGems[0];
        }
        else if(gemGenre == GemGenre.green)
        {
            idIndexMin = toolReduceId - greenGems[0];
        }
        else if(gemGenre == GemGenre.black)
        {
            idIndexMin = toolReduceId - blackGems[0];
        }
        else if(gemGenre == GemGenre.blue)
        {
            idIndexMin = toolReduceId - blueGems[0];
        }
        else if(gemGenre == GemGenre.light)
        {
            idIndexMin = toolReduceId - lightGems[0];
        }
        else if (gemGenre == GemGenre.purple)
        {
            idIndexMin = toolReduceId - purpleGems[0];
        }
        else if (gemGenre == GemGenre.tianhe)
        {
            idIndexMin = toolReduceId - tianheGems[0];
        }
        else if(gemGenre == GemGenre.white)
        {
            idIndexMin = toolReduceId - whiteGems[0];
        }
        else
        {
            idIndexMin = toolReduceId - yanjingGems[0];
        }

        // scale is the number of levels climbed.
        int scale =  toolAddId - toolReduceId;
        long result = 0;

        for (int i = 0; i < scale; i++ )
        {
            // Step prices are summed from the top step down, and each lower step is multiplied by
            // a further ExchangeNum. Example: offset 0, scale 2, 3 outputs gives costMoney[1]*3 +
            // costMoney[0]*3*5.
            result += costMoney[idIndexMin + scale - (1+i)] * toolAddNum * (int)Mathf.Pow(ExchangeNum, i);

            print(result);
        }
		costMoney_lb.text = result.ToString();
        return result;
    }

    //展示或影藏合成界面
    private void HideContent(bool hide)
    {
        if (hide == true)
        {
            // Scaling to zero hides the list while leaving its object active.
            contentBase.transform.localScale = Vector3.zero;
        }
        else
        {
            contentBase.transform.localScale = Vector3.one;
        }
    }

    //通过id 设置当前合成产物宝石
    public void SetGemNext(int id)
    {
         // Replaces the target gem with the warehouse-independent info for that id.
         tool2 = PVZ_Tool_manager.getToolInfoByID(id);
    }
    
    public void SetCostMoneyLabel()
    {

    }

    /****************************************一些条件判断 或属性值获得 相关属性**********************************************/

    //是否是最后一个宝石
    private bool IsLastGem(PVZ_Tool_info tool)
    {
        if (tool.Get_id() == redGems[1] || tool.Get_id() == greenGems[1] || tool.Get_id() == yanjingGems[1]
            || tool.Get_id() == blueGems[1] || tool.Get_id() == whiteGems[1] || tool.Get_id() == lightGems[1]
                || tool.Get_id() == blackGems[1] || tool.Get_id() == purpleGems[1] || tool.Get_id() == tianheGems[1])
        {
            return true;
        }
        else
            return false;
        
    }

    //是否是最初始的宝石
    private bool IsFirstGem(int toolid)
    {
        if (toolid == redGems[0] || toolid == greenGems[0] || toolid == yanjingGems[0]
           || toolid == blueGems[0] || toolid == whiteGems[0] || toolid == lightGems[0]
               || toolid == blackGems[0] || toolid == purpleGems[0] || toolid == tianheGems[0])
        {
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Checks the source stock against the amount to be consumed.
    /// </summary>
    private bool IsEnoughTool(PVZ_Tool_info tool, int num)
    {
        if (tool.Get_amount() >= num)
            return true;
        else
            return false;
    }
    /// <summary>
    /// 修改兑换的数量的时候 确定是否够数量合成
    /// </summary>
    private bool IsCanChangeNumAdd(int _numReduce, int _numAdd)
    {
        // Always reads the stock from the tool1 field, so tool1 must be set before any quantity
        // change.
        if (_numReduce <= tool1.Get_amount() && _numAdd >= 1)
        {
            return true;
        }
        else
            return false;
    }

    private static GemGenre WhichGemGenre(int type)
    {
        if(type == PVZ_warehouse_tool_type.redGem)
            return GemGenre.red;
        else if (type == PVZ_warehouse_tool_type.greenGem)
            return GemGenre.green;
        else if (type == PVZ_warehouse_tool_type.yanjingGem)
            return GemGenre.yanjing;
        else if (type == PVZ_warehouse_tool_type.blueGem)
            return GemGenre.blue;
        else if (type == PVZ_warehouse_tool_type.whiteGem)
            return GemGenre.white;
        else if (type == PVZ_warehouse_tool_type.lightGem)
            return GemGenre.light;
        else if (type == PVZ_warehouse_tool_type.blackGem)
            return GemGenre.black;
        else if (type == PVZ_warehouse_tool_type.purpleGem)
            return GemGenre.purple;
        else
        {
            // Any type not matched above, including non-gem types, maps to tianhe.
            return GemGenre.tianhe;
        }
    }
}

/*
 * Drives a group-buying window with two limited-purchase slots and a list of score exchange items.
 * InitUI fills the end time, the slots BuyToolItem1 and BuyToolItem2, and one instantiated row per
 * exchange tool. Click handlers send buy or exchange requests through PVZ_networkManager, and
 * Event_NetMessage handles the replies by node ID and description. Shared state links these steps:
 * myScoreValue decides which exchange buttons are enabled, two dictionaries map button transforms
 * to their data, and currentBuyButton and currentExchangeButton record which button a pending
 * reply belongs to.
 */
using UnityEngine;
using System.Collections.Generic;



/// <summary>
/// One limited-purchase offer. All values stay strings and are parsed where they are used; can
/// equal to "0" greys the slot's button.
/// </summary>
public class BuyToolInfo 
{
	public string merchandise_id; //物品id
	public string max_buy_cnt;    //限时
	public string original_price; //原价
	public string present_price;  //现价
	public string can;            //数量
}

/// <summary>
/// Reply to a buy or exchange request. result is parsed as an int, and a value of zero or more
/// counts as success.
/// </summary>
public class GroupBuyResult
{
	public string result;
}

public class ExChangeInfo
{
	public List<ExChangeTool> tools;
	public string integral;
}

public class ExChangeTool
{
	public string score;
	public string id;
}

/// <summary>
/// Input to InitUI. reward_info fills at most the two buy slots, and integral_tools fills the
/// exchange list.
/// </summary>
public class GroupBuyingInfo
{
	public string end;
	public List<BuyToolInfo> reward_info;
	public ExChangeInfo integral_tools;
}

public class PVZ_GroupBuying : NGUI_windowBase {
	
	public Transform RewardItemTemplate;
	public Transform RewardItemParent;
	
	public UILabel EndTimeLabel;
	
	public UILabel MyScoreLabel;
	public Transform BuyToolItem1;
	public Transform BuyToolItem2;
	
	public Transform WaitGroupBuyTex;
	
	/// <summary>
	/// Compared against each exchange item's score. It is taken from the exchange data on load,
	/// replaced by the server total after a buy, and reduced locally after an exchange.
	/// </summary>
	private int myScoreValue = 0;//当前积分
	
	//购买剩余数量
	private int leftBuyCount1 = 0;
	/// <summary>
	/// Parsed from can in InitUI and decremented after each successful buy in that slot. When it
	/// reaches 0, the slot's button is greyed.
	/// </summary>
	private int leftBuyCount2 = 0;
	
	/// <summary>
	/// Keyed by a slot's BuyButton transform. The click handler buys only when its button is a key
	/// here.
	/// </summary>
	private Dictionary<Transform,BuyToolInfo> buyGoodItemDic;
	
	/// <summary>
	/// Keyed by each row's ExChangeButton transform. It holds the tool, so a click can send its id
	/// and a successful exchange can subtract its score. Entries are never removed, so
	/// UpdateExChangeButton revisits every row ever added.
	/// </summary>
	private Dictionary<Transform,ExChangeTool> exchangeGoodItemDic;
	
	/// <summary>
	/// Button whose request is in flight. Event_NetMessage reads it to know which slot or row the
	/// reply concerns, then clears it.
	/// </summary>
	private Transform currentBuyButton;
	private Transform currentExchangeButton;
	
	/* 兑换列表 */
	private void SetExchangeItems(ExChangeInfo exchangeInfo)
	{
		if(exchangeInfo != null)
		{
			//总积分
			UpdateMyTotalScore(exchangeInfo.integral);
			// This must run before the loop, because AddExchangeItem compares every item against
			// myScoreValue. A non-numeric integral leaves the score at 0, which greys every item
			// with a positive score.
			int.TryParse(exchangeInfo.integral,out myScoreValue);
			if(exchangeInfo.tools != null)
			{
				for(int i = 0;i < exchangeInfo.tools.Count;i++)
				{
					ExChangeTool exchangeTool = exchangeInfo.tools[i];
					if(exchangeTool != null)
					{
						// The list index becomes the row's GameObject name.
						AddExchangeItem(exchangeTool,i);
					}
				}
			}
		}
	}
	
	
	private void UpdateMyTotalScore(string score)
	{
		if(MyScoreLabel != null)
		{
			UILabel myScoreLable = UnityUtilty.GetNGUIPart<UILabel>(MyScoreLabel.transform,"myScore");
			if(myScoreLable != null)
			{
				myScoreLable.text = PVZ_XML_manager.getLanguageByName("@GroupBuying_MyScore",score);
			}
		}
	}
	
	/* 更新每个兑换 */
	private void AddExchangeItem(ExChangeTool exchangeTool,int index)
	{
		GameObject rewardItem = Instantiate(RewardItemTemplate.gameObject) as GameObject;
		if(RewardItemParent != null && rewardItem != null)
		{
			rewardItem.name = index.ToString();
			rewardItem.SetActive(true);
			rewardItem.layer = RewardItemParent.gameObject.layer;
			rewardItem.transform.parent = RewardItemParent;
			
			UITexture tex = UnityUtilty.GetNGUIPart<UITexture>(rewardItem.transform,"BuyTex");
			if(tex != null)
			{
				ButtonActivityTool tool = tex.GetComponent<ButtonActivityTool>();
				if(tool != null)
				{
					int id = 0;
					// An id that fails to parse leaves the icon untouched. A parsed id with no
					// tool info disables the ButtonActivityTool instead of initialising it.
					if(int.TryParse(exchangeTool.id,out id))
					{
						PVZ_Tool_info toolInfo = PVZ_Tool_manager.getToolInfoByID(id);
						if(toolInfo != null)
						{
							tool.InitUI(exchangeTool.id);
						}
						else
						{
							tool.enabled = false;
						}
					}
				}
			}
			
			UILabel score = UnityUtilty.GetNGUIPart<UILabel>(rewardItem.transform,"Score");
			if(score != null)
			{
				score.text = exchangeTool.score;
			}
			
			int intScore = 0;
			// The button is enabled when the player has at least the item's score: with 100
			// points, an item costing 100 is enabled and one costing 150 is greyed. A score that
			// fails to parse leaves the button in its template state and keeps the tool out of the
			// dictionary.
			if(int.TryParse(exchangeTool.score,out intScore))
			{
				//按钮是否可点
				if(myScoreValue >= intScore)
				{
					SetExchangeButtonState(rewardItem.transform,false,exchangeTool);
				}
				else
				{
					SetExchangeButtonState(rewardItem.transform,true,exchangeTool);
				}
			}
		}
	}
	
	/* 是否可前兑换 */
	private void SetExchangeButtonState(Transform button,bool isDisable,ExChangeTool exChangeTool)
	{
		// Greyed buttons lose their collider and use sprite duihuan1; active ones use duihuan0. A
		// given tool is recorded once per button. A null tool on the greyed path keeps any
		// existing entry, so the row can be re-enabled later.
		UIButton ExChangeButton = UnityUtilty.GetNGUIPart<UIButton>(button,"ExChangeButton");
		if(ExChangeButton != null)
		{
			if(isDisable)//灰色
			{
				ExChangeButton.gameObject.collider.enabled = false;
				UISlicedSprite sp = ExChangeButton.GetComponentInChildren<UISlicedSprite>();
				if(sp != null)
				{
					sp.spriteName = "duihuan1";
				}
				if(exChangeTool != null)
				{
					if(exchangeGoodItemDic == null)
					{
						exchangeGoodItemDic = new Dictionary<Transform, ExChangeTool>();
					}
					if(!exchangeGoodItemDic.ContainsKey(ExChangeButton.transform))
					{
						exchangeGoodItemDic.Add(ExChangeButton.transform,exChangeTool);
					}
				}
			}
			else
			{
				if(exchangeGoodItemDic == null)
				{
					exchangeGoodItemDic = new Dictionary<Transform, ExChangeTool>();
				}
				if(!exchangeGoodItemDic.ContainsKey(ExChangeButton.transform))
				{
					exchangeGoodItemDic.Add(ExChangeButton.transform,exChangeTool);
				}
				ExChangeButton.gameObject.collider.enabled = true;
				UISlicedSprite sp = ExChangeButton.GetComponentInChildren<UISlicedSprite>();
				if(sp != null)
				{
					sp.spriteName = "duihuan0";
				}
				// The click handler is attached only while the button has no UIEventListener, so
				// repeated refreshes do not stack handlers. It looks up the tool at click time.
				if(ExChangeButton.gameObject.GetComponent<UIEventListener>() == null)
				{
					UIEventListener.Get(ExChangeButton.gameObject).onClick = delegate(GameObject go) {
						if(exchangeGoodItemDic.ContainsKey(ExChangeButton.transform))
						{
							ExChangeItem(exchangeGoodItemDic[ExChangeButton.transform].id);
						}
						else
						{
							ExChangeItem(null);
						}
						currentExchangeButton = ExChangeButton.transform;
					};
				}
			}
		}
	}
	
	private void UpdateExChangeButton()
	{
		if(exchangeGoodItemDic != null)
		{
			foreach(KeyValuePair<Transform,ExChangeTool> kvp in exchangeGoodItemDic)
			{
				// Every recorded row is checked against the current score. For example, after
				// dropping from 120 to 70 points, a row costing 80 is greyed and one costing 50
				// stays active.
				int exchangeScore = int.Parse(kvp.Value.score);
				if(exchangeScore <= myScoreValue)
				{
					SetExchangeButtonState(kvp.Key,false,kvp.Value);
				}
				else
				{
					SetExchangeButtonState(kvp.Key,true,null);
				}
			}
		} 
		else
		{
			Debug.LogError("exchangeGoodItemDic is null............");
		}
	}
	
	private void ExChangeItem(string pid)
	{
		// A null or empty id sends nothing.
		if(!string.IsNullOrEmpty(pid))
		{
			// Replaces any queued network nodes with one node, ID 50 with description
			// exchangeItem, which Event_NetMessage matches on.
			string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=guide&a=exchInteByUser&par[]="+pid+"&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
			PVZ_networkManager.setFullScreentLoading(false);
			PVZ_networkManager.CleanNetNodeList();
            PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, "exchangeItem",50,url));
            PVZ_networkManager.beginNetNodeList();
		}
	}
	
	/* 更新限购配置 */
	private void SetBuyItemsUI(Transform tran,BuyToolInfo buyToolInfo)
	{
		if(tran != null)
		{
			if(buyToolInfo != null)
			{
				UILabel nowPrice = UnityUtilty.GetNGUIPart<UILabel>(tran,"NowPrice");
				if(nowPrice != null)
				{
					nowPrice.text = PVZ_XML_manager.getLanguageByName("@GroupBuying_NowPrice",buyToolInfo.present_price);
				}
				
				UILabel oldPrice = UnityUtilty.GetNGUIPart<UILabel>(tran,"OldPrice");
				if(oldPrice != null)
				{
					oldPrice.text = PVZ_XML_manager.getLanguageByName("@GroupBuying_OldPrice",buyToolInfo.original_price);
				}
				
				UILabel limitTime = UnityUtilty.GetNGUIPart<UILabel>(tran,"LimitTime");
				if(limitTime != null)
				{
					limitTime.text = PVZ_XML_manager.getLanguageByName("@GroupBuying_LimitTime",buyToolInfo.max_buy_cnt);
				}
				
				UITexture tex = UnityUtilty.GetNGUIPart<UITexture>(tran,"BuyTex");
				if(tex != null)
				{
					int id = 0;
					if(int.TryParse(buyToolInfo.merchandise_id,out id))
					{
						PVZ_Tool_info toolInfo = PVZ_Tool_manager.getToolInfoByID(id);
						ButtonActivityTool tool = tex.GetComponent<ButtonActivityTool>();
						if(tool != null)
						{
							if(toolInfo != null)
							{
								tool.InitUI(buyToolInfo.merchandise_id);
							}
							else
							{
								tool.enabled = false;
							}
						}
					}
				}
				
				//购买按钮状态
				if(buyToolInfo.can == "0")
				{
					SetBuyButtonState(tran,true,null);
				}
				else
				{
					SetBuyButtonState(tran,false,buyToolInfo);
				}
			}
			else
			{
				// With no offer, the slot shows the lock texture and a greyed button.
				UITexture tex = UnityUtilty.GetNGUIPart<UITexture>(tran,"BuyTex");
				if(tex != null)
				{
					tex.mainTexture = Resources.Load("PVZ/texture/ico_plantLock") as Texture2D;
				}
				SetBuyButtonState(tran,true,null);
			}
		}
	}
	
	/* 购买限购物品 */
	private void BuyGoodItem(Transform goodButton)
	{
		// The index sent is 0 for the slot whose parent is named BuyGood1 and 1 for any other
		// slot. The string is never empty, so the request is always sent.
		string pid = "1";
		if(goodButton.parent.name == "BuyGood1")
		{
			pid = "0";
		}
		
		if(!string.IsNullOrEmpty(pid))
		{
			string str = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=guide&a=setgroupbuy&par[]="+pid+"&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
			PVZ_networkManager.setFullScreentLoading(false);
			PVZ_networkManager.CleanNetNodeList();
            PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(this, "BuyGood",25,str));
            PVZ_networkManager.beginNetNodeList();
		}
	}
	
	/* 设置购买按钮状态 */
	private void SetBuyButtonState(Transform button,bool isDisable,BuyToolInfo goodInfo)
	{
		// Same sprite and collider handling as the exchange buttons, using the child named
		// BuyButton.
		UIButton buyButton = UnityUtilty.GetNGUIPart<UIButton>(button,"BuyButton");
		if(buyButton != null)
		{
			if(isDisable)//灰色
			{
				buyButton.gameObject.collider.enabled = false;
				UISlicedSprite sp = buyButton.GetComponentInChildren<UISlicedSprite>();
				if(sp != null)
				{
					sp.spriteName = "duihuan1";
				}
				if(goodInfo != null)
				{
					if(buyGoodItemDic == null)
					{
						buyGoodItemDic = new Dictionary<Transform, BuyToolInfo>();
					}
					// Unlike the exchange path, there is no key check here: Add throws if this
					// button is already a key, so a slot can be recorded only once per window
					// instance.
					buyGoodItemDic.Add(buyButton.transform,goodInfo);
				}
			}
			else
			{
				if(buyGoodItemDic == null)
				{
					buyGoodItemDic = new Dictionary<Transform, BuyToolInfo>();
				}
				buyGoodItemDic.Add(buyButton.transform,goodInfo);
				
				buyButton.gameObject.collider.enabled = true;
				UISlicedSprite sp = buyButton.GetComponentInChildren<UISlicedSprite>();
				if(sp != null)
				{
					sp.spriteName = "duihuan0";
				}
				
				// onClick is replaced, not added to, so only the latest handler is active.
				UIEventListener.Get(buyButton.gameObject).onClick = delegate(GameObject go) {
					if(buyGoodItemDic.ContainsKey(buyButton.transform))
					{
						BuyGoodItem(buyButton.transform);
					}
					else
					{
						BuyGoodItem(null);
					}
					currentBuyButton = buyButton.transform;
				};
			}
		}
	}
	
	/* 设置结束时间 */
	private void SetEndTime(string endtime)
	{
		if(EndTimeLabel != null)
		{
			EndTimeLabel.text = PVZ_XML_manager.getLanguageByName("@GroupBuying_EndTime",endtime);
		}
	}
	
	/* 初始化UI */
	public void InitUI(GroupBuyingInfo data)
	{
		if(data != null)
		{
			SetEndTime(data.end);
			
			if(data.reward_info != null)
			{
				if(data.reward_info.Count == 0)
				{
					HideAllBuyButton();
				}
				else
				{
					if(WaitGroupBuyTex != null)
					{
						WaitGroupBuyTex.gameObject.SetActive(false);
					}
					// Slot 1 takes the first offer and is greyed if that offer is missing. Slot 2
					// is filled only when exactly two offers arrive, so a list of three leaves
					// slot 2 greyed.
					if(BuyToolItem1 != null && data.reward_info.Count >= 1 && data.reward_info[0] != null)
					{
						SetBuyItemsUI(BuyToolItem1,data.reward_info[0]);
						leftBuyCount1 = int.Parse(data.reward_info[0].can);
						if(leftBuyCount1 == 0)
						{
							SetBuyButtonState(BuyToolItem1,true,null);
						}
					}
					else
					{
						SetBuyButtonState(BuyToolItem1,true,null);
					}
	
					if(BuyToolItem2 != null && data.reward_info.Count == 2 && data.reward_info[1] != null)
					{
						SetBuyItemsUI(BuyToolItem2,data.reward_info[1]);
						leftBuyCount2 = int.Parse(data.reward_info[1].can);
						if(leftBuyCount2 == 0)
						{
							SetBuyButtonState(BuyToolItem2,true,null);
						}
					}
					else
					{
						SetBuyButtonState(BuyToolItem2,true,null);
					}
				}
			}
			else
			{
				HideAllBuyButton();
			}
			
			// Exchange rows are built after the buy slots, whether or not any offers exist.
			SetExchangeItems(data.integral_tools);
		}
	}
	
	/// <summary>
	/// Used when there are no offers: both slots and the end time are hidden, and the waiting
	/// texture is shown.
	/// </summary>
	private void HideAllBuyButton()
	{
		if(BuyToolItem1 != null)
		{
			BuyToolItem1.gameObject.SetActive(false);
		}
		if(BuyToolItem2 != null)
		{
			BuyToolItem2.gameObject.SetActive(false);
		}
		if(EndTimeLabel != null)
		{
			EndTimeLabel.gameObject.SetActive(false);
		}
		if(WaitGroupBuyTex != null)
		{
			WaitGroupBuyTex.gameObject.SetActive(true);
		}
	}
	
	/* 刷新仓库数据 */
	private void UpdateWareHouse()
	{
		// Queues one node built by createNetNodeFromXML with 14. Its reply is handled by the ID 14
		// branch of Event_NetMessage.
		PVZ_netNode_ctrl getWareHouse = PVZ_networkManager.createNetNodeFromXML(this, 14);
        PVZ_networkManager.netGroup.SetListID(-1);

		PVZ_networkManager.CleanNetNodeList();
		
        PVZ_networkManager.setFullScreentLoading(false);
        PVZ_networkManager.addNetNodeToList(getWareHouse);
        PVZ_networkManager.beginNetNodeList();
		
	}
	
	
	public override void Event_NetMessage (PVZ_netNode_ctrl netNode, net_state state)
	{
		base.Event_NetMessage(netNode,state);
		
		if(!checkReturnData(netNode))
			return;
		
		// Reached only after the base handler runs and checkReturnData accepts the node. For a
		// buy, result is the player's new score total, and a negative value means failure.
		if(netNode.ID == 25 && netNode.description == "BuyGood")
		{
			if(!string.IsNullOrEmpty(netNode.netNode.text))
			{
				GroupBuyResult result = null;
			
				try
               { 
                  result = LitJson.JsonMapper.ToObject<GroupBuyResult>(netNode.netNode.text);
               }
               catch(System.Exception ex)
				{ 
					Debug.LogError(ex.Message);
				}
				
				if(result != null)
				{
					int integralTotal = int.Parse(result.result);
					if(integralTotal >= 0)//购买成功
					{
						// The slot is identified by the button's parent name, the same way as in
						// BuyGoodItem.
						if(currentBuyButton.parent.name == "BuyGood1")
						{
							leftBuyCount1--;
						}
						else
						{
							leftBuyCount2--;
						}
						
						// The server total replaces the local score, and every exchange row is
						// checked again; a total of 300 enables every row costing up to 300.
						myScoreValue = integralTotal;
						UpdateMyTotalScore(myScoreValue.ToString());
						//更新兑换按钮
						UpdateExChangeButton();
						game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@GroupBuying_BuyInfoScuess"));
						game_manager.RefreshRMB = -1000;
						game_manager.gameManager.UpdateActivityState(null);
						UpdateWareHouse();
						// Greys the slot once its remaining count reaches 0.
						if(leftBuyCount1 == 0 && currentBuyButton.parent.name == "BuyGood1")
						{
							SetBuyButtonState(currentBuyButton, true,null);
						}
						else if(leftBuyCount2 == 0 && currentBuyButton.parent.name == "BuyGood2")
						{
							SetBuyButtonState(currentBuyButton,true,null);
						}
					}
					else
					{
						game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@GroupBuying_BuyInfoFail"));
					}
				}
			}
			// Cleared whatever the outcome, including an empty or unparseable reply.
			currentBuyButton = null;
		}
		else if(netNode.ID == 50 && netNode.description == "exchangeItem")
		{
			if(!string.IsNullOrEmpty(netNode.netNode.text))
			{
				GroupBuyResult result = null;
			
				try
               { 
                  result = LitJson.JsonMapper.ToObject<GroupBuyResult>(netNode.netNode.text);
               }
               catch(System.Exception ex)
				{ 
					Debug.LogError(ex.Message);
				}
				
				if(result != null)
				{
					int res = int.Parse(result.result);
					if(res >= 0)//兑换成功
					{
						// The score is reduced by the row's own cost, not taken from the reply:
						// 120 points minus a cost of 50 leaves 70. Without a recorded button, only
						// the success banner is shown.
						if(currentExchangeButton != null && exchangeGoodItemDic.ContainsKey(currentExchangeButton))
						{
							int costScore = int.Parse(exchangeGoodItemDic[currentExchangeButton].score);
							myScoreValue -= costScore;
							UpdateMyTotalScore(myScoreValue.ToString());
							UpdateExChangeButton();
							UpdateWareHouse();
						}
						game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@GroupBuying_ExchangeInfoScuess"));
					}
					else
					{
						game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@GroupBuying_ExchangeInfoFail"));
					}
				}
			}
			
			currentExchangeButton = null;
		}
		else if(netNode.ID == 14)
		{
			// Reply to the request queued by UpdateWareHouse.
			pvz_wareHouseManager.updateWareHouse(	netNode);
		}
	}
	
	
}

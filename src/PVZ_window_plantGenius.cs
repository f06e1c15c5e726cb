/*
 * Runs the talent screen for one plant and holds the state its tooltips and soul popup read
 * through the static instance: the parsed talent XML and the selected plant. InitNeedData selects
 * a plant by id, or the first one, and ShowUI refreshes the properties panel, power number, name
 * and soul ball. Buttons step through the warehouse, start a reset or open other windows. Network
 * reply 6000 plays an upgrade effect before applying the new plant data. Reply 6001 applies reset
 * data and later lists the returned tools. The static full-screen collider is switched on while
 * these sequences run and off when they end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using vp_dll_namespace;


public class PVZ_window_plantGenius : NGUI_windowBase
{
	public ArtBigNumController attackNum;
    public UILabel nameLvLabel;
	public PlantGeniusProperties pgp;
	public Data data;
	private List<PVZ_organisms_info> orgWareHouse;
	private List<PVZ_Tool_info> toolWareHouse;

	/// <summary>
	/// -1 means no plant has been selected yet. begin then runs the first selection, and the
	/// last/next buttons do nothing.
	/// </summary>
	public int curPlantPosIndex = -1;
	/// <summary>
	/// Assigned on every InitNeedData call, so the tooltips and the soul popup can read data only
	/// after a selection has run.
	/// </summary>
	public static PVZ_window_plantGenius instance;

	public NGUI_buttonBase buttonHelp;
	/// <summary>
	/// Static, so the static EnableFullScreenCollider can reach it. It is assigned in begin before
	/// its first use.
	/// </summary>
	public static BoxCollider fullScreenCollider;
	/// <summary>
	/// Soul level of the ball effect now shown, compared so that an unchanged level keeps the
	/// existing effect.
	/// </summary>
	private int currentSoulBallLv;
	private GameObject soulBall;

	#region unity events
	protected override void Awake()
	{
		base.Awake();
	}
	protected override void begin()
	{
		base.begin();
		game_manager.setBackGround("backGround_07", 2);
		fullScreenCollider = GetComponent<BoxCollider>();
		EnableFullScreenCollider(false);
		// The first opening shows the first plant of the warehouse.
		if (curPlantPosIndex == -1)
		{
			InitNeedData();
		}
	}
	#endregion 
	#region base events
	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		// The properties panel receives every button event before this window handles its own.
		pgp.buttonEventBase(gameObjName);
		if (gameObjName == "Button return")
		{
			DestroyWhenClose = true;		
			hideWindow();
			game_manager.setBackGround("backGround_01", 1);
			NGUI_manager.openWindow("PVZ_windowMain",null);
			NGUI_manager.openWindow("PVZ_title", null);
		}
		else if (gameObjName == "Button last")
		{
			//上一天赋位置
			NextOrLastPlantPos(false);
		}
		else if (gameObjName == "Button next")
		{
			//下一天赋位置
			NextOrLastPlantPos(true);
		}
		else if (gameObjName == "ButtonReset")
		{//天赋洗点
			//智能判断，如果没有天赋洗洗洗啥呢洗
			SoulTalentCtr.Tal[] tals=data.plantInfo.soulTalent.tals.ToArray();
			// Stops at the first talent with a level above 0. Only when every level is 0 does the
			// last pass show the banner and return. An empty talent list skips the loop, and the
			// reset window still opens.
			for(int i=0;i<tals.Length;i++)
			{
				SoulTalentCtr.Tal tal=tals[i];
				if(int.Parse(tal.level)>0)
					break;
				else
				{
					if(i==tals.Length-1)
					{
						game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius28"),1.5f);
						return;
					}
				}
			}
			GameObject resetWindowObj = NGUI_manager.openWindow("PVZ_window_plantGenius_reset", null);
			PVZ_window_plantGenius_reset win = resetWindowObj.GetComponent<PVZ_window_plantGenius_reset>();
			win.SetPlantInfo(data.plantInfo);
			win.SetFatherWindow(this);
		}
		else if (gameObjName == "ButtonCompound")
		{
			NGUI_manager.openWindow("PVZ_WindowGemsChange", null);
		}
		else if (gameObjName == "ButtonChange")
		{//植物切换
			NGUI_manager.openWindow("PVZ_windowGeniusPlantWarehouse", null);
		}
		else if (gameObjName == "Button help")
		{
			GameObject helpTipsObj = NGUI_manager.openWindow("PVZ_windowPlantGeniusHelpTips", null);
			helpTipsObj.transform.parent = buttonHelp.transform.parent;
		}
	}
	public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
	{
		base.Event_NetMessage(netNode, state);
		pvz_monobase.print(netNode.netNode.text);
		// A reply whose data equals the localized stone error opens the stone guide with this
		// request's description and stops. Other replies still have to pass checkReturnData.
		if (netNode.ID == 6000)
		{
			if (PVZ_XML_manager.ExReturnData(netNode).data == PVZ_XML_manager.getLanguageByName("@GemsError01"))
			{
				WindowGetStoneGuide win = NGUI_manager.openWindow("WindowGetStoneGuide", null).GetComponent<WindowGetStoneGuide>();
				win.InitUI(netNode.description);
				return;
			}
			if (!checkReturnData(netNode))
				return;
			PlantTalentJsonData res = PlantTalentJsonData.PlantTalentJsonMapper(netNode.netNode.text);
			bool isUpdated = PVZ_XML_manager.stringToBool(res.soul.updated);
			string orgSoulUpgradeLv = res.soul.soul;

			Transform effectParent = null;
			// The request description picks the talent icon that hosts the effect. An unknown
			// description leaves null, so the coroutine ends at once and this reply's plant data
			// is not applied.
			switch (netNode.description)
			{
				case "duwu": effectParent=pgp.DuWuRoot; break;
				case "guangdun": effectParent=pgp.GuangDunRoot; break;
				case "huanying": effectParent=pgp.HuanYinRoot; break;
				case "jifeng": effectParent=pgp.JiFengRoot; break;
				case "jinhua": effectParent=pgp.JingHuaRoot; break;
				case "jizhong": effectParent=pgp.JiZhongRoot; break;
				case "menggong": effectParent=pgp.mengGongRoot; break;
				case "poji": effectParent=pgp.PoJiRoot; break;
				case "qiangzhuang": effectParent = pgp.qiangZhongRoot; break;
			}

			StartCoroutine(PlayTalentUpgradeAnim(effectParent, res.org, isUpdated, orgSoulUpgradeLv));
			pvz_monobase.print(netNode.netNode.text);
		}
		#region talent reset
		else if (netNode.ID == 6001 && netNode.description == "talentReset")
		{
			if (!checkReturnData(netNode))
				return;
			pvz_monobase.print(netNode.netNode.text);
			TalentResetClass talResetInfo = PVZ_jsonManager.MapToTalentResetClass(netNode.netNode.text);
			game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius_reset2"));
			EnableFullScreenCollider(true);
			ResetOrgInfo(talResetInfo.org);
			StartCoroutine(ShowResetResult(talResetInfo));
			InitNeedData(data.plantInfo.Get_id());
		}
		#endregion
	}

    #endregion 
	#region normal functions
	/// <summary>
	/// Turns each returned tool into a reward entry with its id and amount for the award window.
	/// </summary>
	IEnumerator ShowResetResult(TalentResetClass talResetInfo)
	{
		yield return new WaitForSeconds(1.5f);
		List<json_battle_reward_toolinfo> rewardInfoList = new List<json_battle_reward_toolinfo>();
		for (int i = 0; i < talResetInfo.tools.Count; i++)
		{
			json_battle_reward_toolinfo reward = new json_battle_reward_toolinfo();
			reward.id = talResetInfo.tools[i].tool_id;
			reward.amount = talResetInfo.tools[i].amount;
			rewardInfoList.Add(reward);
		}

		EnableFullScreenCollider(false);
		PVZ_windowbattleAward winawd = NGUI_manager.openWindow("PVZ_windowbattleAward", null).GetComponent<PVZ_windowbattleAward>();
		winawd.awardList_tool = rewardInfoList;
		winawd.ShowShareButton(false);
	}

	/// <summary>
	/// Overwrites the fields of the object held in data.plantInfo with the server values, converted
	/// through PVZ_XML_manager.
	/// </summary>
	void ResetOrgInfo(TalentOrgClass talOrg)
	{
		//植物属性
		PVZ_organisms_info org = data.plantInfo;
		org.Set_id((int)PVZ_XML_manager.GetValue(talOrg.id));
		org.Set_OrderId((int)PVZ_XML_manager.GetValue(talOrg.pid));
		org.Set_Attack(PVZ_XML_manager.GetValue_Decimal(talOrg.at));
		org.Set_Miss(PVZ_XML_manager.GetValue_Decimal(talOrg.mi));
		org.Set_Speed(PVZ_XML_manager.GetValue_Decimal(talOrg.sp));
		org.Set_Hp(PVZ_XML_manager.GetValue_Decimal(talOrg.hp));
		org.Set_Hp_max(PVZ_XML_manager.GetValue_Decimal(talOrg.hm));
		org.Set_Grade((int)PVZ_XML_manager.GetValue(talOrg.gr));
		org.Set_exp(PVZ_XML_manager.GetValue_Decimal(talOrg.ex));
		org.Set_exp_max(PVZ_XML_manager.GetValue_Decimal(talOrg.ema));
		org.Set_exp_min(PVZ_XML_manager.GetValue_Decimal(talOrg.emi));
		org.Set_pullulation((int)PVZ_XML_manager.GetValue(talOrg.im));
		org.Set_Precision(PVZ_XML_manager.GetValue_Decimal(talOrg.pr));
		org.Set_quality_name(talOrg.qu);
		org.Set_gardenID((int)PVZ_XML_manager.GetValue(talOrg.gi));
		org.Set_comp_speed(PVZ_XML_manager.GetValue_Decimal(talOrg.ss));
		org.Set_comp_hp(PVZ_XML_manager.GetValue_Decimal(talOrg.sh));
		org.Set_comp_attack(PVZ_XML_manager.GetValue_Decimal(talOrg.sa));
		org.Set_comp_pre(PVZ_XML_manager.GetValue_Decimal(talOrg.spr));
		org.Set_comp_miss(PVZ_XML_manager.GetValue_Decimal(talOrg.sm));
		org.Set_power(PVZ_XML_manager.GetValue_Decimal(talOrg.fight));

		//天赋属性
		org.soulTalent.tal_hp = talOrg.tal_add.hp;
		org.soulTalent.tal_miss = talOrg.tal_add.miss;
		org.soulTalent.tal_attack = talOrg.tal_add.attack;
		org.soulTalent.tal_precision = talOrg.tal_add.precision;
		org.soulTalent.tal_speed = talOrg.tal_add.speed;
		org.soulTalent.soul_hp = talOrg.soul_add.hp;
		org.soulTalent.soul_miss = talOrg.soul_add.miss;
		org.soulTalent.soul_attack = talOrg.soul_add.attack;
		org.soulTalent.soul_precision = talOrg.soul_add.precision;
		org.soulTalent.soul_speed = talOrg.soul_add.speed;
		// Copies by index over the plant's existing talent count, so the reply needs at least that
		// many entries.
		for (int i = 0; i < org.soulTalent.tals.Count; i++)
		{
			org.soulTalent.tals[i].id = talOrg.tals[i].id;
			org.soulTalent.tals[i].level = talOrg.tals[i].level;
		}
		org.soulTalent.soul = talOrg.soul;
	}

	/// <summary>
	/// Timeline: the effect is created and destroyed after 1 second. After 1.2 seconds the power
	/// gain floats up, and 1 second later the new data is applied and the screen refreshed. If the
	/// soul level rose, the soul popup opens 0.6 seconds after that. The collider is released on
	/// both exits.
	/// </summary>
	IEnumerator PlayTalentUpgradeAnim(Transform effectParent, TalentOrgClass talOrg, bool isSoulUpdated, string orgSoulUpgradeLv)
	{
		if (effectParent == null) yield break;
		
		EnableFullScreenCollider(true);
		string path = "PVZ/effect/Tianfu_effect/Effect_TianFUShengJi/Effect_TianFUShengJi";
		GameObject effect = game_manager.CreateEffect(path);
		effect.transform.parent = effectParent;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = new Vector3(0, 0, -20);
		Destroy(effect, 1);

		yield return new WaitForSeconds(1.2f);

		CreateFlyingLabel(talOrg.fight_add, 0.7f, attackNum.transform.parent, new Vector3(0, -80, 0), new Vector3(30, 30, 1));


		yield return new WaitForSeconds(1.0f);

		ResetOrgInfo(talOrg);

		InitNeedData(data.plantInfo.Get_id());	


		if (isSoulUpdated == false)
		{
			EnableFullScreenCollider(false);
			yield break;
		}
		yield return new WaitForSeconds(0.6f);
		PVZ_windowSoulUpdate winsoul = NGUI_manager.openWindow("PVZ_windowSoulUpdate", null).GetComponent<PVZ_windowSoulUpdate>();
		winsoul.initPanel(data.root, orgSoulUpgradeLv);
		EnableFullScreenCollider(false);
	}

	private static void CreateFlyingLabel(string text, float duration, Transform parent, Vector3 localPos, Vector3 fontSize)
	{
		GameObject label = game_manager.Create_NGUI_Obj("hitNumLabel");
		PVZ_hitTextCtrl ctr = label.GetComponent<PVZ_hitTextCtrl>();
		ctr.duration = duration;
		// The value is shown with a leading "+".
		ctr.ShowNum("+" + text, 1);
		label.transform.parent = parent;
		label.transform.localPosition = localPos;
		ctr.label.transform.localScale = fontSize;
	}

	private static void EnableFullScreenCollider(bool enabled)
	{
		fullScreenCollider.enabled = enabled;
	}

	private void NextOrLastPlantPos(bool isNext)
	{
		// Clamps to the warehouse range with a banner at either end. Pressing last at index 0 goes
		// to -1, clamps back to 0 and returns without reloading.
		if (curPlantPosIndex != -1)
		{
			int indexBefore = curPlantPosIndex;
			if (isNext) curPlantPosIndex++;
			else curPlantPosIndex--;
			if (curPlantPosIndex < 0)
			{
				curPlantPosIndex = 0;
				game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius31"), 1.5f);
			}
			if (curPlantPosIndex > orgWareHouse.Count - 1)
			{
				curPlantPosIndex = orgWareHouse.Count - 1;
				game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius32"), 1.5f);
			}
			if (curPlantPosIndex == indexBefore)
				return;
			InitNeedData(orgWareHouse[curPlantPosIndex].Get_id());
		}
	}

	/// <summary>
	/// Inits the need data.
	/// </summary>
	/// <param name="plantId">the id you need, -1 represents the init, then it will use the first Plant</param>
	public void InitNeedData(int plantId)
	{
		instance = this;

		// The XML root and warehouse lists are loaded on the first call and reused afterwards.
		if (data == null)
		{
			data = new Data();
			data.root = PlantGeniusXmlData.GetData(null);
		}

		if (orgWareHouse == null || toolWareHouse == null)
		{
			orgWareHouse = pvz_wareHouseManager.getOrgList();
			toolWareHouse = pvz_wareHouseManager.getToolList();
		}
		// -1 takes entry 0. An id that is not found leaves the plant and index unchanged. An empty
		// warehouse skips the loop, and with no plant selected ShowUI does nothing.
		for (int i = 0; i < orgWareHouse.Count; i++)
		{
			PVZ_organisms_info org = orgWareHouse[i];
			if (plantId == -1)
			{
				if (orgWareHouse != null && orgWareHouse.Count > 0)
				{
					data.plantInfo = orgWareHouse[0];
					curPlantPosIndex = 0;
					break;
				}
			}
			else
			{
				if (org.Get_id() == plantId)
				{
					data.plantInfo = org;
					curPlantPosIndex = i;
					break;
				}
			}
		}
		ShowUI();
	}

	private void ShowUI()
	{
		if (data.plantInfo != null) {
			pgp.SetAllInfos ();
			attackNum.InitUI(data.plantInfo.Get_power ().ToString ());
			nameLvLabel.color = PVZ_organisms_manager.get_qualityColor (data.plantInfo.Get_quality_name ());
			nameLvLabel.text = "Lv." + data.plantInfo.Get_Grade () + " " + data.plantInfo.Get_name ();
			ShowSoulBall (data.plantInfo.soulTalent.soul);
		}
	}

	private void ShowSoulBall(string soulLv)
	{
		// "0" removes the ball. A new level replaces it with that level's effect, so "3" loads
		// Effect_LingHunQiu_3, and an unchanged level keeps it.
		soulLv = soulLv.Trim();
		if (soulLv == "0")
		{
			Destroy(soulBall);
		}
		else if (soulLv != currentSoulBallLv.ToString())
		{
			Destroy(soulBall);
			string path = "PVZ/effect/Tianfu_effect/Effect_LingHunQiu/Effect_LingHunQiu_" + soulLv;
			soulBall = game_manager.CreateEffect(path);
			soulBall.transform.parent = pgp.transform;
			soulBall.transform.localPosition = new Vector3(0, 140, -10);
			soulBall.transform.localScale = Vector3.one;
		}
		// Stored even for "0", so a later return to the earlier level creates the ball again.
		currentSoulBallLv = (int)PVZ_XML_manager.GetValue(soulLv);
	}

	//if recall the init ,you can use this method ,rather than pass paremeters for initNeedData
	public void InitNeedData()
	{
		// -1 selects the first plant in the warehouse.
		InitNeedData(-1);
	}
	#endregion
	#region properties
	public class Data
	{
		/// <summary>
		/// Parsed talent XML, shared with the tooltips and the soul popup.
		/// </summary>
		public PlantGeniusXmlData.Root root;
		public PVZ_organisms_info plantInfo;
	}
	#endregion
}

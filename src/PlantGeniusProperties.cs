/*
 * Lays out the nine talent slots of the plant talent screen and sends talent upgrades. SetAllInfos
 * fills the slots in a fixed order and shows slots only up to the first talent with level 0, then
 * rebuilds the plant model under plantAnimHook. buttonEventBase maps a plus button's name to a
 * talent id and queues a single upgrade request. The plant comes from
 * PVZ_window_plantGenius.instance. Pressing this object opens a tooltip that is hidden on release.
 */
using UnityEngine;

public class PlantGeniusProperties : MonoBehaviour
{
	public GameObject plantAnimHook;

	public PlantGeniusProp mengGong;
	public PlantGeniusProp qiangZhuang;
	public PlantGeniusProp JiZhong;
	public PlantGeniusProp HuanYin;
	public PlantGeniusProp JiFeng;
	public PlantGeniusProp GuangDun;
	public PlantGeniusProp PoJi;
	public PlantGeniusProp DuWu;
	public PlantGeniusProp JingHua;

	public Transform mengGongRoot;
	public Transform qiangZhongRoot;
	public Transform JiZhongRoot;
	public Transform HuanYinRoot;
	public Transform JiFengRoot;
	public Transform GuangDunRoot;
	public Transform PoJiRoot;
	public Transform DuWuRoot;
	public Transform JingHuaRoot;

	public enum PropType
	{
		MengGong = 0,
		QiangZhuang = 1,
		JiZhong = 2,
		HuanYin = 3,
		JiFeng = 4,
		GuangDun = 5,
		PoJi = 6,
		DuWu = 7,
		JingHua = 8,
		HP = 9,
	}

	/// <summary>
	/// Talent ids by PropType index: MengGong (0) maps to talent_1 and JingHua (8) to talent_9; HP
	/// has no entry.
	/// </summary>
	public static string[] typeVsId = {
		"talent_1", "talent_2", "talent_3", "talent_4", "talent_5",
		"talent_6", "talent_7", "talent_8", "talent_9"
	};

	//当前植物信息
	private PVZ_organisms_info info;
	
	public void buttonEventBase(string gameObjName)
	{
		PVZ_organisms_info info = PVZ_window_plantGenius.instance.data.plantInfo;
		string plantID = info.Get_id().ToString();

		string talentID = string.Empty;
		string netNodeKey = string.Empty;
		// Each plus button name selects a talent id and a net node key; any other name returns
		// before a request is built.
		if(gameObjName == "Button du wu +")
		{
			talentID = typeVsId[(int)PropType.DuWu];
			netNodeKey = "duwu";
		}
		else if(gameObjName == "Button guang dun +")
		{
			talentID = typeVsId[(int)PropType.GuangDun];
			netNodeKey = "guangdun";
		}
		else if(gameObjName == "Button huanying +")
		{
			talentID = typeVsId[(int)PropType.HuanYin];
			netNodeKey = "huanying";
		}
		else if(gameObjName == "Button jifeng +")
		{
			talentID = typeVsId[(int)PropType.JiFeng];
			netNodeKey = "jifeng";
		}
		else if(gameObjName == "Button jinhua +")
		{
			talentID = typeVsId[(int)PropType.JingHua];
			netNodeKey = "jinhua";
		}
		else if(gameObjName == "Button jizhong +")
		{
			talentID = typeVsId[(int)PropType.JiZhong];
			netNodeKey = "jizhong";
		}
		else if(gameObjName == "Button menggong +")
		{
			talentID = typeVsId[(int)PropType.MengGong];
			netNodeKey = "menggong";
		}
		else if(gameObjName == "Button poji +")
		{
			talentID = typeVsId[(int)PropType.PoJi];
			netNodeKey = "poji";
		}
		else if(gameObjName == "Button qiangzhuang +")
		{
			talentID = typeVsId[(int)PropType.QiangZhuang];
			netNodeKey = "qiangzhuang";
		}
		else
		{
			return;
		}

		// The request carries the plant id and the talent id as two par[] values, plus the session
		// cookie.
		string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=apiorganism&a=upgradeTalent&par[]=" + plantID
			+ "&par[]=" + talentID + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		print (url);
		
		PVZ_networkManager.setFullScreentLoading(false);
		PVZ_networkManager.CleanNetNodeList();
		// Node id 6000 reports to PVZ_window_plantGenius.instance under the chosen key; clearing
		// the queue first makes this the only queued request.
		PVZ_networkManager.addNetNodeToList(
			PVZ_networkManager.createNetNode(PVZ_window_plantGenius.instance, netNodeKey, 
				6000, url)
		);
		PVZ_networkManager.beginNetNodeList();
	}

	/** 设置所有天赋属性 */
	public void SetAllInfos()
	{
		// Roots are in the same order as the slots below, so a root's position equals its PropType
		// value.
		Transform[] roots = new Transform[]{ mengGongRoot, qiangZhongRoot, JiZhongRoot, HuanYinRoot,
			JiFengRoot, GuangDunRoot, PoJiRoot, DuWuRoot, JingHuaRoot};
		int index = 0;
		int tLevel = 0;

		{
			mengGongRoot.gameObject.SetActive(true);
			tLevel = mengGong.SetInfo(PlantGeniusProperties.PropType.MengGong);
			// index becomes the position after the first zero-level slot; that slot stays visible
			// and every later slot is skipped.
			if(tLevel == 0){ index = 1; }
		}

		if(index == 0)
		{
			qiangZhongRoot.gameObject.SetActive(true);
			tLevel = qiangZhuang.SetInfo(PlantGeniusProperties.PropType.QiangZhuang);
			if(tLevel == 0){ index = 2; }
		}

		if(index == 0)
		{
			JiZhongRoot.gameObject.SetActive(true);
			tLevel = JiZhong.SetInfo(PlantGeniusProperties.PropType.JiZhong);
			if(tLevel == 0){ index = 3; }
		}

		if(index == 0)
		{
			HuanYinRoot.gameObject.SetActive(true);
			tLevel = HuanYin.SetInfo(PlantGeniusProperties.PropType.HuanYin);
			if(tLevel == 0){ index = 4; }
		}

		if(index == 0)
		{
			JiFengRoot.gameObject.SetActive(true);
			tLevel = JiFeng.SetInfo(PlantGeniusProperties.PropType.JiFeng);
			if(tLevel == 0){ index = 5; }
		}

		if(index == 0)
		{
			GuangDunRoot.gameObject.SetActive(true);
			tLevel = GuangDun.SetInfo(PlantGeniusProperties.PropType.GuangDun);
			if(tLevel == 0){ index = 6; }
		}

		if(index == 0)
		{
			PoJiRoot.gameObject.SetActive(true);
			tLevel = PoJi.SetInfo(PlantGeniusProperties.PropType.PoJi);
			if(tLevel == 0){ index = 7; }
		}

		if(index == 0)
		{
			DuWuRoot.gameObject.SetActive(true);
			tLevel = DuWu.SetInfo(PlantGeniusProperties.PropType.DuWu);
			if(tLevel == 0){ index = 8; }
		}

		if(index == 0)
		{
			JingHuaRoot.gameObject.SetActive(true);
			// The last slot's level is not checked, since no slot follows it.
			tLevel = JingHua.SetInfo(PlantGeniusProperties.PropType.JingHua);
		}

		// Example: MengGong level 3 and QiangZhuang level 0 give index 2, so roots 2 to 8 are
		// hidden and two slots show. If no slot before JingHua has level 0, index stays 0 and
		// nothing is hidden.
		if(index >= 1)
		{
			for(int i=index; i<roots.Length; ++i)
			{
				roots[i].gameObject.SetActive(false);
			}
		}

		SetAnim();
	}

	private PVZ_windowPlantGeniusToolTip toolTip;
	/** 打开tooltip */
	private void OnPress(bool show)
	{
		if(show)
		{
			if(toolTip == null)
			{
				GameObject toolTipGo = NGUI_manager.openWindow("PVZ_windowPlantGeniusToolTip", null);
				toolTip = toolTipGo.GetComponent<PVZ_windowPlantGeniusToolTip>();
				toolTip.initPanel(this.gameObject);
			}
		}
		else
		{
			if(toolTip != null )
			{
				toolTip.hideWindow();
			}
		}
	}

	private void SetAnim()
	{
		// Earlier models are destroyed first, so only one plant model sits under the hook.
		foreach(Transform child in plantAnimHook.transform)
		{
			Destroy(child.gameObject);
		}

		//植物动画
		string url = "PVZ/orgabisms/" + PVZ_window_plantGenius.instance.data.plantInfo.Get_img_id() 
			+ "/" + PVZ_window_plantGenius.instance.data.plantInfo.Get_img_id();
		// The prefab path uses the image id as both folder and file name, e.g. image id 5 gives
		// PVZ/orgabisms/5/5.
		GameObject plantModel = Instantiate(Resources.Load(url)) as GameObject;
		plantModel.transform.parent = plantAnimHook.transform;
		plantModel.transform.localPosition = new Vector3( 0f, 0f, 0f);
		plantModel.transform.localScale = new Vector3( 1f, 1f, 1f);


		PVZ_organisms_ctrl plantCtrl = plantModel.GetComponent<PVZ_organisms_ctrl>();
		plantCtrl.SetfatherInfo(PVZ_window_plantGenius.instance.data.plantInfo);
		// The model is given the plant's info and flagged as an icon before the quality effect is
		// added to the hook.
		plantCtrl.isIco = true;
		
		PVZ_battlemanager.CreateQualityEffect(plantAnimHook, PVZ_window_plantGenius.instance.data.plantInfo, false);
	}
}

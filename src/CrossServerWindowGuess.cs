/*
 * Shows one knockout group for guessing. InitUI draws both players' faces, names, levels and VIP
 * icons, builds one list entry per organism on each side, and writes the group's reward name and
 * description. The stored group info goes to the guess model window together with a side number.
 * Organism entries get this window as parent, and windowOrgTips is moved next to an entry to show
 * its name and level.
 */
using UnityEngine;

public class CrossServerWindowGuess : NGUI_windowBase
{
	public static string CurrentGuessGroupID;

	public UISprite face_user_a;

	public UILabel name_user_a;

	public UISprite vipICO_user_a;

	public UILabel LV_user_a;

	public UISprite face_user_b;

	public UILabel name_user_b;

	public UISprite vipICO_user_b;

	public UILabel LV_user_b;

	public UITable orgRoot_a;

	public UITable orgRoot_b;

	public PVZ_Tool_info toolInfo;

	public GameObject RewardDescription;

	public UILabel rewardDescriptionLabel;

	public string GroupID;

	public GroupInfoInGuess gInfo;

	public CrossServerWindowOrgTips windowOrgTips;

	/// <summary>
	/// The tip is reparented to the entry's parent and placed at the entry's local x and y, with a
	/// z of -50 to set it apart in depth. Without a tip object nothing happens.
	/// </summary>
	public void ShowWindowOrgTips(string name, string level, Transform transform)
	{
		if (this.windowOrgTips == null)
		{
			return;
		}
		this.windowOrgTips.transform.parent = transform.parent;
		this.windowOrgTips.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -50f);
		this.windowOrgTips.InitUI(name, level);
		this.windowOrgTips.gameObject.SetActive(true);
	}

	public void HideWindowOrgTips()
	{
		this.windowOrgTips.gameObject.SetActive(false);
	}

	public void InitUI(GroupInfoInGuess gInfo)
	{
		// A null group returns early and leaves any earlier content in place.
		if (gInfo == null)
		{
			return;
		}
		// Stored for the guess buttons, which pass it to the guess model window.
		this.gInfo = gInfo;
		NGUI_manager.getSpriteName(this.face_user_a, gInfo.user_a.face_url);
		this.name_user_a.text = gInfo.user_a.server_name + "  " + gInfo.user_a.nickname;
		this.LV_user_a.text = "LV: " + gInfo.user_a.grade;
		game_manager.CheckShowVip(this.vipICO_user_a, gInfo.user_a.vip_grade, gInfo.user_a.vip_etime, 2);
		NGUI_manager.getSpriteName(this.face_user_b, gInfo.user_b.face_url);
		this.name_user_b.text = gInfo.user_b.server_name + "  " + gInfo.user_b.nickname;
		this.LV_user_b.text = "LV: " + gInfo.user_b.grade;
		game_manager.CheckShowVip(this.vipICO_user_b, gInfo.user_b.vip_grade, gInfo.user_b.vip_etime, 2);
		// The tables are cleared first, so a second call does not add entries next to the old
		// ones.
		NGUI_manager.ClearUITable(this.orgRoot_a);
		NGUI_manager.ClearUITable(this.orgRoot_b);
		foreach (organisms organismA in gInfo.user_a.organisms)
		{
			GameObject contentOrgA = game_manager.Create_NGUI_Obj("CrossServerContentOrg");
			contentOrgA.transform.parent = this.orgRoot_a.transform;
			// Position and scale are reset after reparenting, so each entry sits at unit scale for
			// the table layout.
			contentOrgA.transform.localPosition = Vector3.zero;
			contentOrgA.transform.localScale = Vector3.one;
			contentOrgA.GetComponent<CrossServerContentOrg>().InitUI(organismA);
			contentOrgA.GetComponent<CrossServerContentOrg>().SetFatherWindow(this);
			// Reposition runs after every entry, so the last layout includes all of them.
			this.orgRoot_a.Reposition();
		}
		foreach (organisms organismB in gInfo.user_b.organisms)
		{
			GameObject contentOrgB = game_manager.Create_NGUI_Obj("CrossServerContentOrg");
			contentOrgB.transform.parent = this.orgRoot_b.transform;
			contentOrgB.transform.localPosition = Vector3.zero;
			contentOrgB.transform.localScale = Vector3.one;
			contentOrgB.GetComponent<CrossServerContentOrg>().InitUI(organismB);
			contentOrgB.GetComponent<CrossServerContentOrg>().SetFatherWindow(this);
			this.orgRoot_b.Reposition();
		}
		// The reward string is turned into a number and used as a tool ID.
		this.toolInfo = PVZ_Tool_manager.getToolInfoByID((int)PVZ_XML_manager.GetValue(gInfo.reward));
		// [46EA0C] and [FFFFFF] are NGUI colour tags.
		this.rewardDescriptionLabel.text = "[46EA0C]" + this.toolInfo.Get_name() + "\n";
		this.rewardDescriptionLabel.text = this.rewardDescriptionLabel.text + "[FFFFFF]" + this.toolInfo.Get_describe();
	}

	protected override void begin()
	{
		base.begin();
		// The reward description starts hidden. ShowRewardDescription and HideRewardDescrition
		// toggle it.
		this.RewardDescription.SetActive(false);
	}

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		// ButtonGuessA passes side 1 and ButtonGuessB passes side 2. In both cases the model
		// window gets this window as parent after Init.
		if (gameObjName == "ButtonGuessA")
		{
			GameObject guessModelWindow = NGUI_manager.openWindow("CrossServerWindowGuessModel", this);
			guessModelWindow.GetComponent<CrossServerWindowGuessModel>().Init(this.gInfo, 1);
			guessModelWindow.GetComponent<CrossServerWindowGuessModel>().SetFatherWindow(this);
		}
		else if (gameObjName == "ButtonGuessB")
		{
			GameObject guessModelWindow = NGUI_manager.openWindow("CrossServerWindowGuessModel", this);
			guessModelWindow.GetComponent<CrossServerWindowGuessModel>().Init(this.gInfo, 2);
			guessModelWindow.GetComponent<CrossServerWindowGuessModel>().SetFatherWindow(this);
		}
	}

	public void ShowRewardDescription()
	{
		this.RewardDescription.SetActive(true);
	}

	public void HideRewardDescrition()
	{
		this.RewardDescription.SetActive(false);
	}
}

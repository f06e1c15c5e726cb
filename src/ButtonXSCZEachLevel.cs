/*
 * Builds one selectable level row in a tab list. InitUI stores the reward info, sets the localized
 * description from its money value, rebuilds the table of reward tools and then toggles the
 * already-claimed marker.
 */
using UnityEngine;

public class ButtonXSCZEachLevel : TabSystemButtonSpriteType {
	public UILabel Des;
	public UITable RewardContent;
	public UITexture HasGeted;
	public ActivityXSCZRewardInfo XSCZRewardInfo;
	public void InitUI(ActivityXSCZRewardInfo item)
	{
		XSCZRewardInfo = item;
		SetDes();
		ShowRewardTools();
		CheckBoxState();
	}
	
	void SetDes()
	{
		Des.text =PVZ_XML_manager.getLanguageByName("@ActivityXSCZ02",XSCZRewardInfo.money);
	}

	public void CheckBoxState()
	{
		if(XSCZRewardInfo == null)
		{
			return;
		}

		// Only the value "2" shows the marker; any other value, including an empty one, hides it.
		if(XSCZRewardInfo.can == "2")
		{
			HasGeted.gameObject.SetActive(true);
		}
		else
		{
			HasGeted.gameObject.SetActive(false);
		}
	}

	void ShowRewardTools()
	{
		NGUI_manager.ClearUITable(RewardContent);
		foreach(Content REWARD in XSCZRewardInfo.tools)
		{
			ButtonActivityTool Tool = game_manager.Create_NGUI_Obj("ButtonActivityTool").GetComponent<ButtonActivityTool>();
			Tool.setFatherWindow(this.Controller.fatherWindow);
			Tool.transform.parent = RewardContent.transform;
			Tool.transform.localScale = Vector3.one;
			Tool.transform.localPosition = Vector3.zero;
			Tool.InitUI(REWARD.id,REWARD.num);
			// Each tool hands its click to OnChoose, which forwards to this row's OnClick, so
			// tapping a reward item selects the row.
			Tool.Target = this.gameObject;
			Tool.methodName = "OnChoose";
			RewardContent.Reposition();
		}
	}
	
	public void OnChoose()
	{
		this.OnClick();
	}
}

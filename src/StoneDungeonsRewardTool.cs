/*
 * Fills one reward row: it looks up the tool by the reward's numeric id, then shows the tool's
 * name, its icon and the quantity prefixed with "x".
 */
using UnityEngine;

public class StoneDungeonsRewardTool : pvz_monobase {

	 public UITexture ICO;
	 public UILabel Name;
	 public UILabel Num;

	public void InitUI(StoneCaveReward reward)
	{
		PVZ_Tool_info tool = PVZ_Tool_manager.getToolInfoByID(int.Parse(reward.id));
		Name.text = tool.Get_name();
		ICO.mainTexture = Resources.Load("PVZ/texture/tool_ico/" + tool.Get_img_id().ToString()) as Texture2D;
		Num.text = "x" + reward.num;
	}
}

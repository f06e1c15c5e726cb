/*
 * Fills one reward cell: stores the data, picks the icon sprite from the type code ("1" or "2"),
 * and writes the amount and a localized description built from des.
 */
using UnityEngine;

public class ButtonRewardLXDL : pvz_monobase {
	public UILabel Num;
	public UILabel Des;
	public UISlicedSprite Reward;
	public UISlicedSprite Back;
	public ActivityContinuousLoginRewardInfo Data;
	public void InitUI(ActivityContinuousLoginRewardInfo data,string des)
	{
		Data = data;
		
		if(data.type == "1")
		{
			this.Reward.spriteName = "JinBi";
		}
		else if(data.type == "2")
		{
			this.Reward.spriteName = "JinJuan";
		}
		Num.text = data.num;
		Des.text = PVZ_XML_manager.getLanguageByName("@WindowContinuousLogin01",des);
	}
}

/*
 * A tooltip window that shows a cave's name, level range, cost and reward names. setCaveInfo
 * stores the info and calls updateView, which fills the labels. updateView returns false when
 * there is no cave or either reward list is missing. Tool rewards come before org rewards in the
 * name list; when there are more names than labels, the labels get random distinct names instead.
 */
using System;
using UnityEngine;

public class PVZ_window_cave_info_tips:NGUI_windowBase {

	public UILabel holeName;
	public UILabel levelLimit;
	public UILabel awardInfo_title;
	public UILabel challengeCost;
	public UILabel[] awardInfo;
	
	private PVZ_Cave_info caveInfo;
	public GameObject bg;
	
    protected override void begin() {
        base.begin();
    }
    
    /// <summary>
    /// 设置洞口的信息
    /// </summary>
	public void setCaveInfo(PVZ_Cave_info info) {
		
		this.caveInfo = info;
		updateView();
	}
	
    /// <summary>
    /// 更新洞口信息生成界面
    /// </summary>
	public bool updateView() {
		
        if (caveInfo != null) {
		
			holeName.text = caveInfo.getHoleName();
	    	 // The range spans ten levels from the opening level; e.g. open level 20 shows "lv20 -
	    	 // lv29".
	    	 levelLimit.text = ("lv" + caveInfo.getOpenLevel().ToString() + " - lv" + (caveInfo.getOpenLevel() + 9).ToString());
			awardInfo_title.text = PVZ_XML_manager.getLanguageByName("@tip008");
			challengeCost.text = PVZ_XML_manager.getLanguageByName("@tip006")+caveInfo.getPlayMoney().ToString();
			
            // If either list is null, the reward labels are left untouched and the method returns
            // false.
            if (caveInfo.award_tool != null && caveInfo.award_org != null) {
				
                int total = caveInfo.award_tool.Count + caveInfo.award_org.Count;

                string[] awards=new string[total];

                int awardIndex = 0;
                for (int i = 0; i < caveInfo.award_tool.Count; i++) {
                    awards[awardIndex] = caveInfo.award_tool[i].Get_name();
                    awardIndex++;
                }
                for (int i = 0; i < caveInfo.award_org.Count; i++) {
                    awards[awardIndex] = caveInfo.award_org[i].Get_name();
                    awardIndex++;
                }
                
                // With enough labels, names fill them in order and the unused labels are
                // deactivated; e.g. 3 names and 5 labels hide the last two.
                if (total <= awardInfo.Length) {
                    
					for (int i = 0; i < awardInfo.Length; i++) {
						if (i < awards.Length) {
							awardInfo[i].text = awards[i];
						}
						else {
							awardInfo[i].gameObject.SetActive(false);
						}
					}
				}
				else {
                    
                    // More rewards than labels: random distinct names are drawn until every label
                    // is filled. count only advances on a name not in a label filled before, so
                    // this loop depends on there being at least awardInfo.Length distinct names.
                    for (int count = 0; count < awardInfo.Length;) {
                        int j;
                        int index = UnityEngine.Random.Range(0, awards.Length);

                        //查看列表中与本次随机选择的序号是否相同
                        for (j = 0; j < count; j++) {
                            if (awardInfo[j].text == awards[index]) {
                                break;
                            }
                        }

                        // Names are compared as text, so two rewards with the same name count as
                        // one.
                        if (j >= count) {//没有与本次随机选择的序号相同的字符串
                            awardInfo[count].text = awards[index];
                            count++;
                        }
                    }
				}
                return true;
            }
		}
        return false;
    }
}

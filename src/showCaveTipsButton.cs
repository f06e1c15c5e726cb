/*
 * Shows the cave tips window while pressed and hides it on release. A press creates a new
 * PVZ_window_cave_info_tips from plantChooseWindow's cave info, placed at point1, and a release
 * calls hideWindow on it.
 */
using UnityEngine;

public class showCaveTipsButton:pvz_monobase {

	private PVZ_window_cave_info_tips mTips;
	public GameObject point1;
	
    private void OnPress(bool isDown) {

        if (isDown) {
            if (NGUI_manager.plantChooseWindow.caveInfo != null) {
				showTips();
            }
        }
        else {
			hideTips();
        }
    }
	
    private void showTips() {
		
		//生成物品说明小窗口
		hideTips();
        mTips = game_manager.Create_NGUI_Obj("PVZ_window_cave_info_tips").GetComponent<PVZ_window_cave_info_tips>();
        mTips.setCaveInfo(NGUI_manager.plantChooseWindow.caveInfo);
		mTips.beginPosition = NGUI_manager.objToUIscaleRootPosition(point1.transform);
    }
	
	private void hideTips() {
		
		if (mTips) {
			mTips.hideWindow();
		}
	}	
}

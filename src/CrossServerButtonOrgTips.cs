using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Opens the org tips window after a short hold and hides it on release.
/// </summary>
public class CrossServerButtonOrgTips : MonoBehaviour {
    public const float DOWN_TIME = .1f;

    public bool down = false;

    GameObject win;

    public NGUI_windowBase fatherWin;

    private IEnumerator OnPress(bool isDown) {
        // While the owning window is not in its normal state, any press only hides the tips and
        // ends the hold.
        if (fatherWin.getState() != GUI_state.normal) {
            down = false;
            return hideTips();
        }
        if (isDown && !down) {
            down = true;
            return tipps();
        } else {
            down = false;
            return hideTips();
        }
    }

    private IEnumerator tipps() {
        yield return new WaitForSeconds(DOWN_TIME);
        // Tips open only if still pressed after DOWN_TIME, so a quick tap opens nothing.
        if (down) {
            win = NGUI_manager.openWindow("CrossServerWindowOrgTips",null);
        }
    }

    /// <summary>
    /// 隐藏tips。
    /// </summary>
    private IEnumerator hideTips() {
        yield return new WaitForSeconds(0.2f);
        if (win != null) {
            // The opened window must carry PVZ_vip_tips_LifeTime, otherwise GetComponent returns
            // null and this call throws.
            win.gameObject.GetComponent<PVZ_vip_tips_LifeTime>().hideWindow();
        }
    }

}

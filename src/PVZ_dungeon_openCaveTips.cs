/*
 * Shows a dungeon tool tip for zombID while the object is held: a press waits DOWN_TIME and
 * creates the tip if still down, and a release hides it 0.2 seconds later.
 */
using UnityEngine;
using System.Collections;

#region
public class PVZ_dungeon_openCaveTips : MonoBehaviour
{
    public const float DOWN_TIME = 0.1f;
    public bool down;
    /// <summary>
    /// The last created tip; hideTips hides only this one.
    /// </summary>
    GameObject win;
    public NGUI_windowBase fatherWin;
    public int zombID;
    IEnumerator OnPress(bool isDown)
    {

        // While the parent window is not in its normal state, for example mid-transition, every
        // press only hides the tip and ends the hold.
        if (fatherWin != null && fatherWin.getState() != GUI_state.normal)
        {
            down = false;
            return hideTips();
        }

        if (isDown && down == false)
        {
            down = true;
            return tipps();
        }
        else
        {
            down = false;
            return hideTips();
        }
    }

    IEnumerator tipps()
    {
        yield return new WaitForSeconds(DOWN_TIME);
        if (down)
        {
            win = game_manager.Create_NGUI_Obj("PVZ_dungeon_tool_tips");
            win.gameObject.GetComponent<PVZ_dungeon_tool_tips>().initPanl(zombID);
            // DOWN_TIME doubles as the offset, moving the tip 0.1 left and up and 10 lower in z
            // than this object.
            win.gameObject.transform.position = new Vector3(this.transform.position.x - DOWN_TIME, this.transform.position.y + DOWN_TIME, this.transform.position.z - 10);
            // Stores the resulting local position as the tip's start position.
            win.GetComponent<PVZ_dungeon_tool_tips>().beginPosition = win.transform.localPosition;
        }
    }

    IEnumerator hideTips()
    {
        yield return new WaitForSeconds(0.2f);
        if (win != null)
        {
            win.gameObject.GetComponent<NGUI_windowBase>().hideWindow();
        }
    }

}
#endregion

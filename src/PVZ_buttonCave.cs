/*
 * Handles the buttons and press targets of a cave selection window. A cave button's click runs one
 * chain of checks in order: advance the tutorial if it waits at step 2, hand off to the player
 * title when no hunts remain, show an error for caves past the highest opened ID, offer an item
 * unlock for ARRIVE_NO caves, offer a paid unlock for caves of type zero, and otherwise open plant
 * selection for the cave. SetArrorw runs on begin and on every click. It adds or removes a
 * tutorial arrow child named "Arrorw", using the button's name, flags on the main window and task
 * states on the parent PVZ_windowCaveChoose. A book button opens an item-use dialog, and an award
 * box shows cave info tips while held.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// Button for one cave; targetCave supplies type, ID, owner, master time and opening cost, and its
/// button is written back to the cave window as the selected target.
/// </summary>
public class PVZ_buttonCave : NGUI_buttonBase {
    public UIButton TargetButton;
    public PVZ_Cave_info targetCave;
	
    /// <summary>
    /// The checks below run in order and every branch before the last returns, so one click leads
    /// to at most one dialog, message or window.
    /// </summary>
    public override void DoClickEvent()	{
        // Refreshing arrows first lets a task state that changed since begin place or remove the
        // arrow on this click.
        SetArrorw();

        // Runs on every click before any check, so the tutorial moves past step 2 even when a
        // later check rejects the cave.
        if(game_manager.Player.newPlayer_win != null)
        {
            if (game_manager.Player.newPlayer_win.STEP == 2)
            {
                game_manager.Player.newPlayer_win.MoveNextStep();
                game_manager.Player.newPlayer_win.refresh();
            }
        }
        
        // An ARRIVE cave with zero or fewer hunts left goes only to the player title's
        // AddChallengTimes, and nothing else happens on this click.
        if (game_manager.Player.nowHunts <= 0 && targetCave.getType() == HoleType.ARRIVE)	{

            NGUI_manager.playerTitle.AddChallengTimes();

            return;
        }

        // An ARRIVE cave whose ID exceeds the player's highest opened cave and that the player
        // does not own is refused, unless the tutorial window exists, in which case the check is
        // skipped.
        if(targetCave.getType() == HoleType.ARRIVE && 
            targetCave.getId() > game_manager.Player.maxOpenCaveID &&
        targetCave.getUserId() != game_manager.Player.Id && game_manager.Player.newPlayer_win == null)
        {
            PVZ_messagebox_errorLine msgbox_error = NGUI_manager.openWindow("PVZ_messagebox_lineError").GetComponent<PVZ_messagebox_errorLine>();
            msgbox_error.startError(PVZ_XML_manager.getLanguageByName("@hunting004"));
            return;
        }

        // Null when the parent window is another type; the ARRIVE_NO branch and the final line
        // read it.
        PVZ_windowCaveChoose caveWin = fatherWindow as PVZ_windowCaveChoose;

        // ARRIVE_NO path: tool 18 is the unlock item, and one is needed per started 3600 units of
        // getMasterTime.
        if(targetCave.getType() == HoleType.ARRIVE_NO)
        {
            NGUI_manager.caveWindow.GetComponent<PVZ_windowCaveChoose>().target = targetCave.button;


            caveWin.item_count = 9999;
            // Ceiling of the float division, so 5400 gives 1.5 and then 2 items, while 3600 gives
            // exactly 1.
            caveWin.item_count = (int)Mathf.Ceil(targetCave.getMasterTime() / 3600f);
            
            PVZ_Tool_info item = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(18);

            // Hour and minute parts for the message; with an integer time of 5400, lastH is "1"
            // and lastM is "30".
            string lastH = (targetCave.getMasterTime() / 3600) + "";
            string lastM = (targetCave.getMasterTime() % 3600 / 60) + "";
            
            // Without tool 18 in the warehouse, the store is asked to update through the parent
            // window and the click ends.
            if (item == null)
            {
                PVZ_wareStoreManager.SendupdateStoreRequie(fatherWindow);
                return;
            }
            Debug.LogError("item.Get_amount()::" + item.Get_amount() + "  count::" +caveWin.item_count);
            // With enough items, a confirm dialog is opened with the action name
            // "useToolToOpenCave", and the cave and item are stored on the cave window next to it.
            if (item.Get_amount() >= caveWin.item_count)
            {
                PVZ_Window_msgItemOption msgWin = NGUI_manager.openWindow("PVZ_Window_msgItemOption", fatherWindow).GetComponent<PVZ_Window_msgItemOption>();
                msgWin.SetFatherWindow(fatherWindow);
                string str = PVZ_XML_manager.getLanguageByName("@hunting016", lastH, lastM, caveWin.item_count.ToString(), "", "");
                msgWin.initPanle(str, "", Resources.Load("PVZ/texture/tool_ico/151") as Texture2D, "useToolToOpenCave");
                caveWin.wantTimesandsCave = targetCave;
                caveWin.item_18 = item;
            }
            else
            {  
                // Too few items leads to the same store update as a missing item.
                PVZ_wareStoreManager.SendupdateStoreRequie(fatherWindow);
            }
            return;
        }

        // Type zero path, for buying a new cave: owner, then player grade against the open level,
        // then money against the open cost are checked in turn, and each failure shows a message
        // and stops.
        if(targetCave.getType() == 0)
        {
            if(targetCave.getUserId() != game_manager.Player.Id)
            {
                PVZ_messagebox_errorLine msgbox_error = NGUI_manager.openWindow("PVZ_messagebox_lineError").GetComponent<PVZ_messagebox_errorLine>();
                msgbox_error.startError(PVZ_XML_manager.getLanguageByName("@hunting012"));
                return;
            }

            if(targetCave.getOpenLevel() > game_manager.Player.grade)
            {
                string str = PVZ_XML_manager.getLanguageByName("@hunting010", targetCave.getOpenLevel().ToString(), "", "", "", "");
                game_manager.CreateYellowBanner(str);
                return;
            }

            if(targetCave.getOpenMoney() > game_manager.Player.Money)
            {
                string str = PVZ_XML_manager.getLanguageByName("@hunting011", targetCave.getOpenMoney().ToString(), "", "", "", "");
                game_manager.CreateYellowBanner(str);
                return;
            }
            
            // All checks passed: mark the target, ask for confirmation with the "openNewCave"
            // action and keep the cave in wantOpenNewCave.
            NGUI_manager.caveWindow.GetComponent<PVZ_windowCaveChoose>().target = targetCave.button;
            PVZ_Window_msgItemOption msgWin = NGUI_manager.openWindow("PVZ_Window_msgItemOption", fatherWindow).GetComponent<PVZ_Window_msgItemOption>();
            msgWin.SetFatherWindow(fatherWindow);
            string str1 = PVZ_XML_manager.getLanguageByName("@hunting014", targetCave.getOpenMoney().ToString(), "", "", "", "");
            msgWin.initPanle(str1, PVZ_XML_manager.getLanguageByName("@hunting013"), Resources.Load("PVZ/texture/tool_ico/151") as Texture2D, "openNewCave");
            caveWin.wantOpenNewCave = targetCave;

            return;
        }

        // Every other type opens plant selection for this single cave and records the window's
        // cave type on the battle manager.
        NGUI_manager.caveWindow.GetComponent<PVZ_windowCaveChoose>().target = targetCave.button;
        NGUI_manager.caveWindow.GetComponent<PVZ_windowCaveChoose>().IsSingleCave = true;
        PVZ_windowPlantChoose plantChooseWin = NGUI_manager.openWindow("PVZ_plantChoose", fatherWindow).GetComponent<PVZ_windowPlantChoose>();
        plantChooseWin.inCave = true;
        plantChooseWin.initUI(targetCave);
        PVZ_battlemanager.lastCaveType = caveWin.Cavetype;
	}

    /// <summary>
    /// Sets up the arrow state when the button starts; for ARRIVE_NO caves the master time is also
    /// printed.
    /// </summary>
    public override void begin()
    {
        base.begin();
        SetArrorw();
        if(targetCave.getType() == HoleType.ARRIVE_NO)
        {
            pvz_monobase.print("time:" + targetCave.getMasterTime());
        }

    }

    /// <summary>
    /// Shows the localized time-over banner.
    /// </summary>
    private void TimeOverTip()
    {
        string str = PVZ_XML_manager.getLanguageByName("@PVZ_windowCave0");
        game_manager.CreateYellowBanner(str);
    }

    /// <summary>
    /// Each block matches this button's name, and for some the window's Cavetype, with one
    /// main-window flag and one task state. State 0 adds the arrow if none exists. State 1 clears
    /// the flag so later calls skip the block, and removes the existing arrow. Blocks run in
    /// sequence, so a later block can undo an earlier one for the same button.
    /// </summary>
    private void SetArrorw()
    {
        PVZ_windowMain mainWindow = NGUI_manager.mainWindow;
        PVZ_windowCaveChoose thisWin = fatherWindow.GetComponent<PVZ_windowCaveChoose>();
        if (this.name == "PVZ_caveButton1")
        {
            if (mainWindow.TaskArrorw_1)
            {
                if (thisWin.Task1state == 0)
                {
                    if (this.transform.FindChild("Arrorw") == null)
                    {
                        // Arrow goes 172 units above the button at z -10 with 1.5 scale in x and
                        // y.
                        mainWindow.SetArrorw(this.transform, new Vector3(0, 172f, -10), new Vector3(1.5f, 1.5f, 1), new Vector3(0, 0, 0));
                    }
                }
                if (thisWin.Task1state == 1)
                {
                    mainWindow.TaskArrorw_1 = false;
                    if (this.transform.FindChild("Arrorw") != null)
                    {
                        GameObject arrow = this.transform.FindChild("Arrorw").gameObject;
                        // Destroy only takes effect at the end of the frame, so renaming first
                        // keeps FindChild("Arrorw") from returning the dying arrow to a later
                        // check in the same frame.
                        arrow.name = "dele";
                        Destroy(arrow);
                    }
                }
            }
        }
        if (this.name == "PVZ_caveButton2")
        {
            if (mainWindow.TaskArrorw_2)
            {
                if (thisWin.Task2state == 0)
                {
                    if (this.transform.FindChild("Arrorw") == null)
                    {
                        mainWindow.SetArrorw(this.transform, new Vector3(0, 172f, -10), new Vector3(1.5f, 1.5f, 1.5f), new Vector3(0, 0, 0));
                    }
                }
                if (thisWin.Task2state == 1)
                {
                    mainWindow.TaskArrorw_2 = false;
                    if (this.transform.FindChild("Arrorw") != null)
                    {
                        GameObject arrow = this.transform.FindChild("Arrorw").gameObject;
                        arrow.name = "dele";
                        Destroy(arrow);
                    }
                }
            }
        }
        // Button 3 is tied to two flags, TaskArrorw_4 here and TaskArrorw_5 further down.
        if (this.name == "PVZ_caveButton3")
        {
            if (mainWindow.TaskArrorw_4)
            {
                if (thisWin.Task4state == 0)
                {
                    if (this.transform.FindChild("Arrorw") == null)
                    {
                        mainWindow.SetArrorw(this.transform, new Vector3(0, 172f, -10), new Vector3(1.5f, 1.5f, 1f), new Vector3(0, 0, 0));
                    }
                }
                if (thisWin.Task4state == 1)
                {
                    mainWindow.TaskArrorw_4 = false;
                    if (this.transform.FindChild("Arrorw") != null)
                    {
                        GameObject arrow = this.transform.FindChild("Arrorw").gameObject;
                        arrow.name = "dele";
                        Destroy(arrow);
                    }
                }
            }
        }
        // For challenge_5 or challenge_10 tasks with status "0" in a public window, the first
        // three buttons point only at ARRIVE caves, and flags 7 and 20 are cleared each time this
        // runs. Because this block runs after the blocks for buttons 1 to 3, it can remove an
        // arrow they just added.
        if (thisWin.Cavetype == "public")
        {
            if (PVZ_windowTask.taskClass.duty_code == "challenge_5" || PVZ_windowTask.taskClass.duty_code == "challenge_10")
            {
                if (PVZ_windowTask.taskClass.status == "0")
                {
                    if (this.name == "PVZ_caveButton1" || this.name == "PVZ_caveButton2" || this.name == "PVZ_caveButton3")
                    {
                        HoleType type = targetCave.getType();
                        mainWindow.TaskArrorw_7 = false;
                        mainWindow.TaskArrorw_20 = false;
                        if (type == HoleType.ARRIVE)
                        {
                            if (this.transform.FindChild("Arrorw") == null)
                            {
                                // Offset 25 in x, unlike the 0 of the other arrows.
                                mainWindow.SetArrorw(this.transform, new Vector3(25, 172f, -10), new Vector3(1.5f, 1.5f, 1f), new Vector3(0, 0, 0));
                            }
                        }
                        else
                        {
                            if (this.transform.FindChild("Arrorw") != null)
                            {
                                GameObject arrow = this.transform.FindChild("Arrorw").gameObject;
                                arrow.name = "dele";
                                Destroy(arrow);
                            }
                        }
                    }
                }
            }
        }
        // Runs after the challenge block, so for button 3 it can add back an arrow that block
        // removed.
        if (this.name == "PVZ_caveButton3")
        {
            if (mainWindow.TaskArrorw_5)
            {
                if (thisWin.Task5state == 0)
                {
                    if (this.transform.FindChild("Arrorw") == null)
                    {
                        mainWindow.SetArrorw(this.transform, new Vector3(0, 172f, -10), new Vector3(1.5f, 1.5f, 1.5f), new Vector3(0, 0, 0));
                    }
                }
                if (thisWin.Task5state == 1)
                {
                    mainWindow.TaskArrorw_5 = false;
                    if (this.transform.FindChild("Arrorw") != null)
                    {
                        GameObject arrow = this.transform.FindChild("Arrorw").gameObject;
                        arrow.name = "dele";
                        Destroy(arrow);
                    }
                }
            }
        }

        // Private windows link buttons 13, 14 and 15 to flags 11, 15 and 17; private_2 links
        // button 25 to flag 19; the last block links public button 4 to flag 21.
        if (thisWin.Cavetype == "private")
        {
            if (this.name == "PVZ_caveButton13")
            {
                if (mainWindow.TaskArrorw_11)
                {
                    if (thisWin.Task11state == 0)
                    {
                        if (this.transform.FindChild("Arrorw") == null)
                        {
                            mainWindow.SetArrorw(this.transform, new Vector3(0, 172f, -10), new Vector3(1.5f, 1.5f, 1.5f), new Vector3(0, 0, 0));
                        }
                    }
                    if (thisWin.Task11state == 1)
                    {
                        mainWindow.TaskArrorw_11 = false;
                        if (this.transform.FindChild("Arrorw") != null)
                        {
                            GameObject arrow = this.transform.FindChild("Arrorw").gameObject;
                            arrow.name = "dele";
                            Destroy(arrow);
                        }
                    }
                }
            }
        }
        if (thisWin.Cavetype == "private")
        {
            if (this.name == "PVZ_caveButton14")
            {
                if (mainWindow.TaskArrorw_15)
                {
                    if (thisWin.Task15state == 0)
                    {
                        if (this.transform.FindChild("Arrorw") == null)
                        {
                            mainWindow.SetArrorw(this.transform, new Vector3(0, 172f, -10), new Vector3(1.5f, 1.5f, 1.5f), new Vector3(0, 0, 0));
                        }
                    }
                    if (thisWin.Task15state == 1)
                    {
                        mainWindow.TaskArrorw_15 = false;
                        if (this.transform.FindChild("Arrorw") != null)
                        {
                            GameObject arrow = this.transform.FindChild("Arrorw").gameObject;
                            arrow.name = "dele";
                            Destroy(arrow);
                        }
                    }
                }
            }
        }
        if (thisWin.Cavetype == "private")
        {
            if (this.name == "PVZ_caveButton15")
            {
                if (mainWindow.TaskArrorw_17)
                {
                    if (thisWin.Task17state == 0)
                    {
                        if (this.transform.FindChild("Arrorw") == null)
                        {
                            mainWindow.SetArrorw(this.transform, new Vector3(0, 172f, -10), new Vector3(1.5f, 1.5f, 1.5f), new Vector3(0, 0, 0));
                        }
                    }
                    if (thisWin.Task17state == 1)
                    {
                        mainWindow.TaskArrorw_17 = false;
                        if (this.transform.FindChild("Arrorw") != null)
                        {
                            GameObject arrow = this.transform.FindChild("Arrorw").gameObject;
                            arrow.name = "dele";
                            Destroy(arrow);
                        }
                    }
                }
            }
        }
        if (thisWin.Cavetype == "private_2")
        {
            if (this.name == "PVZ_caveButton25")
            {
                if (mainWindow.TaskArrorw_19)
                {
                    if (thisWin.Task19state == 0)
                    {
                        if (this.transform.FindChild("Arrorw") == null)
                        {
                            mainWindow.SetArrorw(this.transform, new Vector3(0, 172f, -10), new Vector3(1.5f, 1.5f, 1.5f), new Vector3(0, 0, 0));
                        }
                    }
                    if (thisWin.Task19state == 1)
                    {
                        mainWindow.TaskArrorw_19 = false;
                        if (this.transform.FindChild("Arrorw") != null)
                        {
                            GameObject arrow = this.transform.FindChild("Arrorw").gameObject;
                            arrow.name = "dele";
                            Destroy(arrow);
                        }
                    }
                }
            }
        }
        if (thisWin.Cavetype == "public")
        {
            if (this.name == "PVZ_caveButton4")
            {
                if (mainWindow.TaskArrorw_21)
                {
                    if (thisWin.Task21state == 0)
                    {
                        if (this.transform.FindChild("Arrorw") == null)
                        {
                            mainWindow.SetArrorw(this.transform, new Vector3(0, 172f, -10), new Vector3(1.5f, 1.5f, 1.5f), new Vector3(0, 0, 0));
                        }
                    }
                    if (thisWin.Task21state == 1)
                    {
                        mainWindow.TaskArrorw_21 = false;
                        if (this.transform.FindChild("Arrorw") != null)
                        {
                            GameObject arrow = this.transform.FindChild("Arrorw").gameObject;
                            arrow.name = "dele";
                            Destroy(arrow);
                        }
                    }
                }
            }
        }
    }

}
#region
/// <summary>
/// Uses a book from the warehouse: opens an item dialog whose action is "useBattleBook_6" or
/// "useBattleBook_7", chosen by whichBook.
/// </summary>
public class PVZ_buttonbuyBookInCave : NGUI_buttonBase
{
    public int whichBook;
    public UILabel ToolName;
    public UITexture toolTex;
    public UILabel toolNum;
    public override void DoClickEvent()
    {
        base.DoClickEvent();

        PVZ_Tool_info item = null;
        // The count shown on the toolNum label decides; a label of "0" ends the click before any
        // warehouse lookup.
        if (toolNum.text == "0")
        {
            Debug.Log("------------->No books");
            return;
        }
        else
        {
            item = pvz_wareHouseManager.getToolByIDfromToolWareHouseList(whichBook);
        }
        if (item == null)
            return;
        int itemSum = item.Get_amount();
        string str = "";
        // The message fills its first slot with "1" and its second with the item name.
        str = PVZ_XML_manager.getLanguageByName("@window122", "1", item.Get_name(), "", "", "");
        GameObject windowObject = NGUI_manager.openWindow("PVZ_Window_msgItemOption", fatherWindow);
        PVZ_Window_msgItemOption msgWin = windowObject.GetComponent<PVZ_Window_msgItemOption>();
        msgWin.SetFatherWindow(fatherWindow);
        Texture2D tex = null;
        tex = Resources.Load("PVZ/texture/tool_ico/" + PVZ_Tool_manager.getImageID(item.Get_id())) as Texture2D;//图片
        if (whichBook == 6)
        {
            msgWin.initPanle(str, item.Get_name(), itemSum, 1, 1, tex, "useBattleBook_6");
        }
        if (whichBook == 7)
        {
            msgWin.initPanle(str, item.Get_name(), itemSum, 1, 1, tex, "useBattleBook_7");
        }
        msgWin.text_var_name = item.Get_name();
    }
}
#endregion
/// <summary>
/// Shows a cave info tip while held: a press opens it after 0.1 seconds if still held, and a
/// release hides it 0.3 seconds later.
/// </summary>
public class PVZ_caveAwardBox : MonoBehaviour
{
    /// <summary>
    /// True between press and release; tipps checks it after its delay, so a quick tap opens
    /// nothing.
    /// </summary>
    public bool down;
    public PVZ_organisms_info org;
    /// <summary>
    /// The last opened tip; hideTips hides only this one.
    /// </summary>
    PVZ_window_cave_info_tips caveInfoTips;
    /// <summary>
    /// Supplies the caveInfo shown in the tip.
    /// </summary>
    public PVZ_downInformation xx;
    IEnumerator OnPress(bool isDown)
    {
        if (isDown && down == false)
        {
            // No new tip while a PVZ_window_org_tips_plantchoose sibling exists; that press
            // returns null and leaves down unchanged.
            if (this.transform.parent.Find("PVZ_window_org_tips_plantchoose") == null)
            {

                down = true;
                return tipps();
            }
            return null;
        }
        else
        {
            // Any release, or a press while already down, clears down and schedules the hide.
            down = false;
            return hideTips();
        }
    }

    IEnumerator tipps()
    {
        yield return new WaitForSeconds(0.1f);
        if (down)
        {
            caveInfoTips = NGUI_manager.openWindow("PVZ_window_cave_info_tips").GetComponent<PVZ_window_cave_info_tips>();
            caveInfoTips.setCaveInfo(xx.caveInfo);
            // Reparenting to the box's parent puts the tip in the same local space, so
            // beginPosition sits 100 left of and 74 above the box, at z -10.
            caveInfoTips.transform.parent = this.transform.parent;
            caveInfoTips.transform.FindChild("root").localScale = new Vector3(1, 1, 1);
            caveInfoTips.beginPosition = new Vector3(this.transform.localPosition.x - 100, this.transform.localPosition.y + 74, -10);
        }
    }

    IEnumerator hideTips()
    {
        // Waits 0.3 seconds, then hides the tip if one was opened.
        yield return new WaitForSeconds(0.3f);
        if (caveInfoTips != null)
        {
            caveInfoTips.hideWindow();
        }
    }
					
}

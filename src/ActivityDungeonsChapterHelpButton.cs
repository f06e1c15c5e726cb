/*
 * A press-and-hold help button: pressing opens an ActivityDungeonsChapterHelpTips window with the
 * stored help text, and releasing hides it. SetActivityDungeonsChapterHelpButtonParentWindow must
 * run before the first press, because ShowTips reads the parent window's name.
 */
using UnityEngine;

public class ActivityDungeonsChapterHelpButton : pvz_monobase
{

    NGUI_windowBase fatherwindow = null;

    void OnPress(bool isDown)
    {
        if (isDown)
        {
            ShowTips();
        }
        else
        {
            HideTips();
        }
    }

    private string helpContent = null;
    public void SetActivityDungeonsChapterHelpButtonParentWindow(NGUI_windowBase parentWindow,string helpContentStr)
    {
        fatherwindow = parentWindow;
        helpContent = helpContentStr;
    }

    ActivityDungeonsChapterHelpTips win;
    void ShowTips()
    {
        // Tips open only under these two parent windows. The gate window places them at x 700 and
        // the chapter window at x 750. "<br/>" markers become newlines so the tips window can size
        // its background by line count.
        if (fatherwindow.name == "WindowActivityDungeonsChapter" || fatherwindow.name == "WindowActivityDungeonsGate")
        {
            win = NGUI_manager.openWindow("ActivityDungeonsChapterHelpTips", null).GetComponent<ActivityDungeonsChapterHelpTips>();
            win.SetFatherWindow(fatherwindow);
            if (fatherwindow.name == "WindowActivityDungeonsGate")
            {
                win.beginPosition = new Vector3(700, -170, 0);
            }
            else
            {
                win.beginPosition = new Vector3(750, -170, 0);
            }
            win.SetTipsContent(helpContent.Replace("<br/>", "\n"));
        }
    }

    void HideTips()
    {
        if (win != null)
        {
            win.hideWindow();
        }
    }
}

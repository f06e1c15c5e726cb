/*
 * Shows the guess ranking list. InitUI stores the data and the player's own amount, and ShowAll
 * clears the table and adds one row per entry in info.top, repositioning after each row is added.
 */
using UnityEngine;

public class CrossServerWindowGuessRank : NGUI_windowBase
{

    public UITable contentTable;
    public guessTopInfo info;
    public UILabel myBoxNum;

    public void InitUI (guessTopInfo info)
    {
        this.info = info;
        myBoxNum.text = info.my_amount;
        ShowAll();
    }

    public void ShowAll ()
    {
        NGUI_manager.ClearUITable(contentTable);
        for (int index = 0; index < info.top.Count; index++)
        {
            GameObject go = game_manager.Create_NGUI_Obj("CrossServerButtonRankContents");
            go.transform.parent = contentTable.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;

            // The index prefix gives each row a distinct name that follows list order, which
            // matters when the UITable sorts children by name.
            go.name = index.ToString() + go.name;
            go.GetComponent<CrossServerButtonRankContents>().InitUI(info.top[index]);
            go.GetComponent<CrossServerButtonRankContents>().setFatherWindow(this);
            contentTable.Reposition();
        }
    }
}

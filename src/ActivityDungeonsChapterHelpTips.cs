/*
 * A help tips window whose background grows with the text: the height is 20 per line plus 30, so
 * three lines give 90. The width is 320 under the chapter window and 420 otherwise, so
 * fatherWindow must be set before SetTipsContent is called.
 */
using UnityEngine;

public class ActivityDungeonsChapterHelpTips : NGUI_windowBase {

    public UISprite BackGoundImage;
    public UILabel TipsLabel;
    public void SetTipsContent(string content)
    {
        if (TipsLabel != null)
        {
            TipsLabel.text = content;
            string[] lines = content.Split(new string[] { "\n" }, System.StringSplitOptions.None);

            Vector3 oldScale = BackGoundImage.transform.localScale;
            if (fatherWindow.name == "WindowActivityDungeonsChapter")
            {
                BackGoundImage.transform.localScale = new Vector3(320, lines.Length * 20 + 30, oldScale.z);
            }
            else
            {
                BackGoundImage.transform.localScale = new Vector3(420, lines.Length * 20 + 30, oldScale.z);
            }
        }
    }
}

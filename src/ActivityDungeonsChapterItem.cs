/*
 * One chapter button. SetChapterInfo sets its background texture from the ActivityDungeons
 * resource folder, its name, and a localized level line, and skips any widget that is not
 * assigned.
 */
using UnityEngine;

public class ActivityDungeonsChapterItem : NGUI_buttonBase
{
    public UITexture ChapterBackGround;
    public UILabel ChapterName;
    public UILabel Level;
    

    public void SetChapterInfo(string bgImge,string chapterName,string level)
    {
        if (ChapterBackGround != null && !string.IsNullOrEmpty(bgImge))
        {
            // An empty image name or a missing resource leaves the texture already on the widget.
            Texture texture = Resources.Load("PVZ/texture/ActivityDungeons/" + bgImge)as Texture;
            if (texture != null)
            {
                ChapterBackGround.mainTexture = texture;
            }
        }
        if (ChapterName != null)
        {
            ChapterName.text = chapterName;
        }
        if (Level != null)
        {
            Level.text = PVZ_XML_manager.getLanguageByName("@ActiveDungeonsChapter_Level", level);
        }
    }

}

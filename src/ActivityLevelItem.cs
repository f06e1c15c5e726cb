/*
 * One level button on a chapter page. SetLevelInfo applies the level's state, attempt counter,
 * name, icon, boss marker and exptimes text. Given null, it hides the button, so unused page slots
 * disappear. States "1" and "2" show the button normally and clickable, "3" greys it out and
 * disables its collider, and any other state leaves both as they were.
 */
using UnityEngine;

public class ActivityLevelItem : NGUI_buttonBase 
{
    public UISprite BossSprite;
    public UILabel AttackTimes;
    public UILabel LevelName;
    public UILabel ExpLabel;
    public UITexture LevelImage;
    public UISprite BackGround;

    public void SetLevelInfo(ActivityChapterLevelsJsonData data)
    {
        if (data != null)
        {
            SetLevelState(data.state);
            if (AttackTimes != null && BackGround != null)
            {
                // "-1" hides the background and the counter text; any other value is shown through
                // the localized attempt line.
                if (data.lcc == "-1")
                {
                    BackGround.enabled = false;
                    AttackTimes.text = string.Empty;
                }
                else
                {
                    BackGround.enabled = true;
                    AttackTimes.text = PVZ_XML_manager.getLanguageByName("@ActivityGateItem_TodayAttack", data.lcc);
                }
            }

            if (LevelName != null)
            {
                LevelName.text = data.name;
            }
            if (LevelImage != null)
            {
                // Icons come from the same StoneDungeons folder as the gate tiles. A missing icon
                // leaves the current texture in place.
                Texture texture = Resources.Load("PVZ/Texture/StoneDungeons/ICO/" + data.img_id) as Texture;
                if (texture != null)
                {
                    LevelImage.mainTexture = texture;
                }
            }
            if (BossSprite != null)
            {
                if (data.boss == "1")
                {
                    BossSprite.gameObject.SetActive(true);
                }
                else
                {
                    BossSprite.gameObject.SetActive(false);
                }
            }
            if (ExpLabel != null)
            {
                // exptimes is shown exactly as sent, without formatting.
                ExpLabel.text = data.exptimes;
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void SetLevelState(string state)
    {
        switch (state)
        {
            case "1":
                {
                    SetLevelColor(true);
                    break;
                }
            case "2":
                {
                    SetLevelColor(true);
                    break;
                }
            case "3":
                {
                    SetLevelColor(false);
                    break;
                }
        }
    }
    void SetLevelColor(bool isNormal)
    {
        // The collider follows the state, so a button reused for an open level is clickable again.
        transform.collider.enabled = isNormal;
        // Every sprite and texture under the button is tinted white or gray.
        // GetComponentsInChildren called this way skips inactive children.
        UISprite[] uisprite = gameObject.GetComponentsInChildren<UISprite>();
        foreach (UISprite temp in uisprite)
        {
            if (isNormal)
            {
                temp.color = Color.white;
            }
            else
            {
                temp.color = Color.gray;
            }
        }
        UITexture[] temptexture = gameObject.GetComponentsInChildren<UITexture>();
        foreach (UITexture temp in temptexture)
        {
            if (isNormal)
            {
                temp.color = Color.white;
            }
            else
            {
                temp.color = Color.gray;
            }
        }
    }

}

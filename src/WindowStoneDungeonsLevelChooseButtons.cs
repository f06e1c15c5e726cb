/*
 * Holds the stone dungeons' window parts: chapter and cave buttons, the help button, the star
 * reward box, a star rank row and the difficulty switch. A chapter button shows the chapter item's
 * stars, and its click goes to the base button, so the father window hears it; its tips and cave
 * request use the same item. A cave button first shows whether the cave is locked, has a boss, its
 * stars and a pending first-clear reward. Its click then either requests that reward or fills
 * StoneDungeonsManager's statics and opens the plant choose window with monsters built from the
 * cave's three star lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

#region 按钮代码
/// <summary>
/// One chapter button; InitUI must run before InitTips or SendGetCaveInfoRequest, which both read
/// DungeonsInfo.
/// </summary>
public class ButtonEachStoneDungeons : NGUI_ButtonTipsBase
{
    public UITexture back;
    public UILabel label;
    public UISlicedSprite Name;
    public UISlicedSprite Xing;

    public StoneDungeonChapInfoItem DungeonsInfo;
    /// <summary>
    /// Only DisableButton changes this; ActivatedButton neither sets it back nor restores the grey
    /// colors, so a later InitUI with another state keeps the button disabled.
    /// </summary>
    public bool isEnable = true;
    //初始化选关界面的 单个副本
    public void InitUI(StoneDungeonChapInfoItem item)
    {
        DungeonsInfo = item;
        // actived "3" greys the button and hides its star label and star sprite. Any other value
        // shows "star/total_star": star "5" with total_star "9" reads "5/9".
        if (DungeonsInfo.actived == "3")
        {
            DisableButton();
        }
        else
            ActivatedButton(item.star, item.total_star);
    }

    private void DisableButton()
    {
        back.color = Color.grey;
        Name.color = Color.grey;
        label.gameObject.SetActive(false);
        Xing.gameObject.SetActive(false);
        isEnable = false;
    }
    private void ActivatedButton(string star, string total_Star)
    {
        label.text = star + "/" + total_Star;
    }

    public override void DoClickEvent()
    {
        // A disabled chapter or a press that is showing its tips never reaches the base click, so
        // the father window is not told.
        if (!isEnable)
        {
            print("StoneDungeons Level is not activited!");
            return;
        }
        if (IsShowTips)
        {
            print("Hide the event when press is released!");
            return;
        }

        base.DoClickEvent();
    }

    public void SendGetCaveInfoRequest()
    {
        // The reply comes back to fatherWindow under ID_getCaveInfoMessage; the chapter id goes as
        // the request's parameter.
        StoneDungeonsManager.SendGetCaveInfoRequest(fatherWindow, DungeonsInfo.id, (int)json_id.ID_getCaveInfoMessage);
    }

    public override void InitTips()
    {
        base.InitTips();
        // The base sets up Tips first; only then can it be filled from the chapter item.
        Tips.InitUI(DungeonsInfo);
    }
}



/// <summary>
/// One cave of a chapter; InitUI must run before a click or tips, which read caveInfo.
/// </summary>
public class ButtonStoneDungeonsEachCave : NGUI_ButtonTipsBase
{
    public int index;
    public UITexture ico;
    public UISlicedSprite bossSignal;
    public UISlicedSprite[] xings;
    /// <summary>
    /// Made on first need and then reused until DeleteFirstThroughEffect destroys it.
    /// </summary>
    GameObject FirstThroughEffect;
    /// <summary>
    /// Stays false on a new button until InitUI sees actived "1" or "2"; any other value than "1",
    /// "2" or "3" leaves it and the colors unchanged.
    /// </summary>
    bool Enabled;
    /// <summary>
    /// While true, a click claims the first-clear reward instead of starting a fight.
    /// </summary>
    bool IsFirstThrough;
    StoneCaveInfoItem caveInfo;
    public void InitUI(StoneCaveInfoItem item)
    {
        caveInfo = item;
        //初始化Boss图案
        if (item.boss == "0")
        {
            bossSignal.gameObject.SetActive(false);
        }
        else
        {
            bossSignal.gameObject.SetActive(true);
        }

        // star must be an integer string, since int.Parse throws otherwise. With star "2" and
        // three xings, the first two get "xing" and the third gets "1".
        int starCount = int.Parse(item.star);
        //初始化星状态
        for (int i = 1; i <= xings.Length; i++)
        {
            if (i <= starCount)
            {
                xings[i - 1].spriteName = "xing";
            }
            else
            {
                xings[i - 1].spriteName = "1";
            }
        }
        //初始化ico图
        ico.mainTexture = StoneDungeonsManager.GetIcoByImgID(caveInfo.img_id);

        if (item.actived == "3")
        {
            ToDisable();
        }
        else if (item.actived == "1")
        {
            ToEnable();
        }
        else if (item.actived == "2")
        {
            ToEnable();
        }

        // A through_reward of "1" or "3" shows the reward effect; any other value removes it.
        if (item.through_reward == "1" || item.through_reward == "3")
        {
            CreateFirstThroughEffect();
        }
        else
        {
            DeleteFirstThroughEffect();
        }
    }

    private void ToDisable()
    {
        bossSignal.color = Color.grey;
        ico.color = Color.grey;
        foreach (var item in xings)
        {
            item.color = Color.grey;
        }
        Enabled = false;
    }
    private void ToEnable()
    {
        bossSignal.color = Color.white;
        ico.color = Color.white;
        foreach (var item in xings)
        {
            item.color = Color.white;
        }
        Enabled = true;
    }

    public void CreateFirstThroughEffect()
    {
        IsFirstThrough = true;
        if (FirstThroughEffect == null)
        {
            FirstThroughEffect = game_manager.Create_NGUI_Obj("ButtonEachCaveFirstThroughEffect");
        }
        FirstThroughEffect.transform.parent = transform;
        // The effect sits at a fixed offset from the button's centre, at the button's own scale.
        FirstThroughEffect.transform.localPosition = new Vector3(8, 9, 0);
        FirstThroughEffect.transform.localScale = Vector3.one;
        FirstThroughEffect.SetActive(true);
    }

    public void DeleteFirstThroughEffect()
    {
        IsFirstThrough = false;
        if (FirstThroughEffect != null)
        {
            // The field keeps the destroyed object; Unity's null comparison reports it as null
            // afterwards, so the next CreateFirstThroughEffect makes a fresh one.
            Destroy(FirstThroughEffect);
        }
    }

    void ReceiveThroughReward()
    {
        // Records which cave asked for its reward before the request goes out.
        WindowStoneDungeonsLevelChoose.CurrentReceiveRewardIndex = index;
        //请求数据
        PVZ_networkManager.CleanNetNodeList();
        string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=stone&a=getCaveThrougInfo&par[]=" + caveInfo.id + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
        PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(fatherWindow, "getCaveThrougInfo" , (int)json_id.ID_getCaveThrougInfo , url));
        PVZ_networkManager.setFullScreentLoading(false);
        PVZ_networkManager.beginNetNodeList();
        print(url);
    }

    /// <summary>
    /// Checks run in order: a locked cave, then a press showing tips, then a pending first-clear
    /// reward. Only a cave passing all three tells the father window and opens the fight setup.
    /// </summary>
    public override void DoClickEvent()
    {
        if (!Enabled)
        {
            return;
        }

        if (IsShowTips)
        {
            print("Hide the event when press is released!");
            return;
        }

        if (IsFirstThrough)
        {
            ReceiveThroughReward();
            return;
        }

        base.DoClickEvent();

        // This static, along with IsBossFight and CurrentLevelBossImgID, is set before the plant
        // choose window opens.
        StoneDungeonsManager.CurrentLevelID = caveInfo.id;

        //普通老怪
        if (caveInfo.boss == "0")
        {
            StoneDungeonsManager.IsBossFight = false;
            StoneDungeonsManager.CurrentLevelBossImgID = caveInfo.img_id;

            PVZ_windowPlantChoose plantChooseWindow = NGUI_manager.openWindow("PVZ_plantChoose").GetComponent<PVZ_windowPlantChoose>();
            plantChooseWindow.inStoneDungeons = true;
            plantChooseWindow.caveInfo = CreatCaveInfo();
        }
        else//Boss关
        {
            StoneDungeonsManager.CurrentLevelBossImgID = caveInfo.img_id;
            StoneDungeonsManager.IsBossFight = true;
            if (caveInfo.monsters.star_1[0] != null)
            {
                StoneDungeonsManager.CurrentBossSize = PVZ_XML_manager.GetValue(caveInfo.monsters.star_1[0].size);
            }

            PVZ_windowPlantChoose plantChooseWindow = NGUI_manager.openWindow("PVZ_plantChoose").GetComponent<PVZ_windowPlantChoose>();
            plantChooseWindow.inStoneDungeons = true;
            plantChooseWindow.caveInfo = CreatCaveInfo();
        }
    }
    /// <summary>
    /// Each monster starts from the organism info found by its pi value. Its id, max hp, grade,
    /// speed, attack, precision, quality and miss are then overwritten from the cave data, and its
    /// attribute name is set from its own attribute. star_1 goes in through AddOrgEasy, star_2
    /// through AddOrg and star_3 through AddOrgHard.
    /// </summary>
    PVZ_Cave_info CreatCaveInfo()
    {
        PVZ_Cave_info CaveInfo = new PVZ_Cave_info();
        for (int i = 0; i < caveInfo.monsters.star_1.Count; i++)
        {
            StoneCaveMonster monster = caveInfo.monsters.star_1[i];

            PVZ_organisms_info orgInfo = PVZ_organisms_manager.getOrgInfoByID((int)PVZ_XML_manager.GetValue(monster.pi));

            orgInfo.Set_id((int)PVZ_XML_manager.GetValue(monster.id));
            orgInfo.Set_Hp_max(PVZ_XML_manager.GetValue_Decimal(monster.hp));
            orgInfo.Set_Attribute_name(orgInfo.Get_attribute());
            orgInfo.Set_Grade((int)PVZ_XML_manager.GetValue(monster.gd));
            orgInfo.Set_Speed(PVZ_XML_manager.GetValue_Decimal(monster.sp));
            orgInfo.Set_Attack(PVZ_XML_manager.GetValue_Decimal(monster.ak));
            orgInfo.Set_Precision(PVZ_XML_manager.GetValue_Decimal(monster.ps));
            orgInfo.Set_quality_name(monster.quality_name);
            orgInfo.Set_Miss(PVZ_XML_manager.GetValue_Decimal(monster.mi));
            CaveInfo.AddOrgEasy(orgInfo);
        }
        for (int i = 0; i < caveInfo.monsters.star_2.Count; i++)
        {
            StoneCaveMonster monster = caveInfo.monsters.star_2[i];
            PVZ_organisms_info orgInfo = PVZ_organisms_manager.getOrgInfoByID((int)PVZ_XML_manager.GetValue(monster.pi));
            orgInfo.Set_id((int)PVZ_XML_manager.GetValue(monster.id));
            orgInfo.Set_Hp_max(PVZ_XML_manager.GetValue_Decimal(monster.hp));
            orgInfo.Set_Attribute_name(orgInfo.Get_attribute());
            orgInfo.Set_Grade((int)PVZ_XML_manager.GetValue(monster.gd));
            orgInfo.Set_Speed(PVZ_XML_manager.GetValue_Decimal(monster.sp));
            orgInfo.Set_Attack(PVZ_XML_manager.GetValue_Decimal(monster.ak));
            orgInfo.Set_Precision(PVZ_XML_manager.GetValue_Decimal(monster.ps));
            orgInfo.Set_quality_name(monster.quality_name);
            orgInfo.Set_Miss(PVZ_XML_manager.GetValue_Decimal(monster.mi));
            CaveInfo.AddOrg(orgInfo);
        }
        for (int i = 0; i < caveInfo.monsters.star_3.Count; i++)
        {
            StoneCaveMonster monster = caveInfo.monsters.star_3[i];

            PVZ_organisms_info orgInfo = PVZ_organisms_manager.getOrgInfoByID((int)PVZ_XML_manager.GetValue(monster.pi));
            orgInfo.Set_id((int)PVZ_XML_manager.GetValue(monster.id));
            orgInfo.Set_Hp_max(PVZ_XML_manager.GetValue_Decimal(monster.hp));
            orgInfo.Set_Attribute_name(orgInfo.Get_attribute());
            orgInfo.Set_Grade((int)PVZ_XML_manager.GetValue(monster.gd));
            orgInfo.Set_Speed(PVZ_XML_manager.GetValue_Decimal(monster.sp));
            orgInfo.Set_Attack(PVZ_XML_manager.GetValue_Decimal(monster.ak));
            orgInfo.Set_Precision(PVZ_XML_manager.GetValue_Decimal(monster.ps));
            orgInfo.Set_quality_name(monster.quality_name);
            orgInfo.Set_Miss(PVZ_XML_manager.GetValue_Decimal(monster.mi));
            CaveInfo.AddOrgHard(orgInfo);
        }
        return CaveInfo;
    }

    public override void InitTips()
    {
        base.InitTips();
        Tips.InitUI(caveInfo);
    }
}

public class ButtonStoneDungeonsHelpTips : NGUI_buttonBase
{
    /// <summary>
    /// Seconds a press must last before the help shows.
    /// </summary>
    public const float DOWN_TIME = 0.1f;

    /// <summary>
    /// True from a press until its release, or until a press lands while the window is not in its
    /// normal state.
    /// </summary>
    public bool down;


    IEnumerator OnPress(bool isDown)
    {
        // If the parent window is not in its normal state, any press only hides the help and
        // ends the hold.
        if (fatherWindow.getState() != GUI_state.normal)
        {
            down = false;
            return hideTips();
        }

        // A second press-down while down is already true counts as a release and hides the help.
        if (isDown && !down)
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

    /// <summary>
    /// Shows the help only if the press still holds after DOWN_TIME, so a quick tap shows nothing.
    /// The window is chosen by its object name, and other names do nothing.
    /// </summary>
    IEnumerator tipps()
    {
        yield return new WaitForSeconds(DOWN_TIME);
        if (down)
        {
            if (fatherWindow.name == "WindowStoneDungeonsLevelChoose")
            {
                (fatherWindow as WindowStoneDungeonsLevelChoose).ShowHelpTips();
            }
            else if (fatherWindow.name == "WindowStoneDungeons")
            {
                (fatherWindow as WindowStoneDungeons).ShowHelpTips();
            }
        }
    }


    IEnumerator hideTips()
    {
        // Hides the help after 0.2 seconds, whether or not it was shown.
        yield return new WaitForSeconds(0.2f);
        if (fatherWindow.name == "WindowStoneDungeonsLevelChoose")
        {
            (fatherWindow as WindowStoneDungeonsLevelChoose).HideHelpTips();
        }
        else if (fatherWindow.name == "WindowStoneDungeons")
        {
            (fatherWindow as WindowStoneDungeons).HideHelpTips();
        }
    }
}
#endregion

#region 副本选关界面奖励箱控件
/// <summary>
/// A star reward box on the chapter choose window.
/// </summary>
public class ButtonStoneDungeonsRewardBox : NGUI_buttonBase
{
    public UISlicedSprite GetedSprite;
    public UISlicedSprite BoxSprite;
    public UISlicedSprite Arrow;

    public void ToDisable()
    {
        BoxSprite.color = Color.gray;
    }
    public void ToEnable()
    {
        BoxSprite.color = Color.white;
    }
    public void ShowGeted()
    {
        GetedSprite.gameObject.SetActive(true);
    }
    public void InitUI(StoneDungeonsXingRewardInfo item)
    {
        // InitUI always leaves the box grey with its arrow hidden; the caller lights it with
        // ToEnable and ShowArrow.
        ToDisable();

        // "1" shows the claimed mark, while "2" and "3" hide it; any other value leaves the mark
        // as it was.
        switch (item.is_rewarded)
        {
            case "1":
                GetedSprite.gameObject.SetActive(true);
                break;
            case "2":
                GetedSprite.gameObject.SetActive(false);
                break;
            case "3":
                GetedSprite.gameObject.SetActive(false);
                break;
        }
        Arrow.gameObject.SetActive(false);
    }

    public void ShowArrow()
    {
        Arrow.gameObject.SetActive(true);
    }
    public void HideArrow()
    {
        Arrow.gameObject.SetActive(false);
    }
}
#endregion

#region 副本星级排行榜元素
/// <summary>
/// One row of the star rank list.
/// </summary>
public class ButtonStoneDungeonsXingRankItem : pvz_monobase
{
    public UISlicedSprite Face;
    public UILabel OrderLabel;
    public UILabel NameLabel;
    public UILabel XingNumLabel;
    public UISlicedSprite Left;
    public UISlicedSprite Right;
    public UISlicedSprite VipIco;

    public void InitUI(StoneDungeonsXingRankItem item)
    {
        game_manager.CheckShowVip(VipIco, item.vip_grade, item.vip_etime, 1);

        NGUI_manager.getSpriteName(Face, item.face);
        NameLabel.text = item.nickname;
        XingNumLabel.text = item.star;
        OrderLabel.text = item.order;
        // Orders "1" to "3" get medal sprites rankIcon0 to rankIcon2 on both sides. Any other
        // order hides both side sprites, and this method never shows them again.
        switch (item.order)
        {
            case "1":
                Left.spriteName = "rankIcon0";
                Right.spriteName = "rankIcon0";
                break;
            case "2":
                Left.spriteName = "rankIcon1";
                Right.spriteName = "rankIcon1";
                break;
            case "3":
                Left.spriteName = "rankIcon2";
                Right.spriteName = "rankIcon2";
                break;
            default:
                Left.gameObject.SetActive(false);
                Right.gameObject.SetActive(false);
                break;
        }
    }
}
#endregion

#region 副本星级排行榜切换难度类
/// <summary>
/// Holds the difficulty chosen for the star rank list and shows it as one to three lit stars.
/// </summary>
public class StoneDungeonsGameModeAdjust : pvz_monobase
{
    public UISlicedSprite Xing1;
    public UISlicedSprite Xing2;
    public UISlicedSprite Xing3;

    GamePlayMode gamePlayMode = GamePlayMode.easy;
    void Start()
    {
        gamePlayMode = GamePlayMode.easy;
        ChangeUI();
    }

    /// <summary>
    /// Reset to easy in Start, so a value read before Start runs is still the field's default.
    /// </summary>
    public GamePlayMode GetGameMode()
    {
        return gamePlayMode;
    }

    public string GetGameModeString()
    {
        print(((int)gamePlayMode).ToString());
        return (((int)gamePlayMode).ToString());
    }

    /// <summary>
    /// type 0 steps up one level (easy, normal, hard) and type 1 steps down; the ends stay put and
    /// other types change nothing. The stars are not redrawn here, so ChangeUI must follow.
    /// </summary>
    public void ChangeGameMode(int type)
    {
        //2.Hard，非最高难度; 1.Normal，非最高难度; 0.Easy; 
        if (type == 0)
        {
            switch (gamePlayMode)
            {
                case GamePlayMode.easy:
                    gamePlayMode = GamePlayMode.normal;
                    break;
                case GamePlayMode.normal:
                    gamePlayMode = GamePlayMode.hard;
                    break;
                case GamePlayMode.hard:
                    break;
            }
        }
        //2.Hard; 1.Normal
        else if (type == 1)
        {
            switch (gamePlayMode)
            {
                case GamePlayMode.easy:
                    break;
                case GamePlayMode.normal:
                    gamePlayMode = GamePlayMode.easy;
                    break;
                case GamePlayMode.hard:
                    gamePlayMode = GamePlayMode.normal;
                    break;
            }
        }
    }

    /// <summary>
    /// Lights one star for easy, two for normal and three for hard.
    /// </summary>
    public void ChangeUI()
    {
        switch (gamePlayMode)
        {
            case GamePlayMode.easy:
                Xing1.spriteName = "xing1";
                Xing2.spriteName = "xing0";
                Xing3.spriteName = "xing0";
                break;
            case GamePlayMode.normal:
                Xing1.spriteName = "xing1";
                Xing2.spriteName = "xing1";
                Xing3.spriteName = "xing0";
                break;
            case GamePlayMode.hard:
                Xing1.spriteName = "xing1";
                Xing2.spriteName = "xing1";
                Xing3.spriteName = "xing1";
                break;
        }
    }
}
#endregion

/*
 * Fills and updates the battle header window: the two sides' names, ranks, scores, levels,
 * portraits and VIP badges, plus the round counter, the boss health bar and the xuezhan banner.
 * initBattleTitle reads static state on PVZ_battlemanager and game_manager and picks a layout by
 * battleType. For most types it then calls changeVipImage, which passes each side's VIP grade and
 * end time through SetVipInfor. The boss and round methods are called separately while the battle
 * runs. begin clears the shared skip flag and hides the round label until UpdateHuiHe first shows
 * it, and the skip button sets that flag again.
 */
using UnityEngine;

public class PVZ_windowBattleTitle : NGUI_windowBase
{
    public UILabel left_TeamLabel;                 // 左边团队名称 
    public UILabel right_TeamLabel;                // 右边团队名称
    public UILabel left_RankNum;                   // 左边名次
    public UILabel right_RankNum;                  // 右边名次
    public UILabel left_winCount;                  // 左边驱逐员狂斩僵尸的数量
    public UILabel right_winCount;                 // 右边驱逐员狂斩僵尸的数量
    public UILabel left_playerLv;                  // 左边等级
    public UILabel right_playerLv;                 // 右边等级

    public UITexture left_UserImage;               // 左边图片
    public UITexture right_UserImage;              // 右边图片

    /// <summary>
    /// initBattleTitle scales this to zero for new players, which hides it without deactivating it.
    /// </summary>
    public GameObject skipButton;                   // 跳过战斗
    /// <summary>
    /// vip_grade and vip_obj belong to the left side, vip_grade2 and vip_obj2 to the right; the
    /// grade object holds the UISprite whose name selects the badge, while the obj object is scaled
    /// to one or zero to show or hide it.
    /// </summary>
    public GameObject vip_obj;                      // 设置vip的显隐
    public GameObject vip_grade;                      // 设置vip的显隐
    public GameObject vip_obj2;                      // 设置vip的显隐
    public GameObject vip_grade2;                      // 设置vip的显隐

    //自定义 Title
    public UILabel left_TitleNameCn;
    /// <summary>
    /// These title labels are written only for woodenFish and territory_fromMail battles, where
    /// both sides get the same localized text keys.
    /// </summary>
    public UILabel left_TitleNameEn;
    public UILabel left_TitleIntCn;
    public UILabel left_TitleIntEn;

    public UILabel right_TitleNameCn;
    public UILabel right_TitleNameEn;
    public UILabel right_TitleIntCn;
    public UILabel right_TitleIntEn;

    /// <summary>
    /// Shown and hidden by BeginXueZhan and HideXueZhan; nothing else here touches it.
    /// </summary>
    public UISlicedSprite xuezhan;
    public GameObject Middle;
    public UISprite VsSprite;


    public GameObject PlayerTitle;
    public GameObject ZombieTitle;
    public GameObject BossFightTitle;

    /// <summary>
    /// Boss panel parts, filled by SetBossIco, SetBossName and SetBossBlood once ShowBossTitle has
    /// switched the header to the boss layout.
    /// </summary>
    public UITexture BossICO;
    public UITexture BossBlood;
    public BigNumController BossBloodNum;
    public UILabel BossName;
    //回合数
    public UILabel HuiHeLabel;

    protected override void begin()
    {
        base.begin();

        // IsSkip is static, so it is reset here to keep a skip from an earlier battle from
        // affecting this one; the skip button sets it back to true.
        PVZ_battlemanager.IsSkip = false;

        // The round label stays hidden until the first UpdateHuiHe call turns it on.
        HuiHeLabel.gameObject.SetActive(false);
    }

    public void UpdateHuiHe(int CurrentCount,int TotalCount)
    {
        // Each call re-activates the label, so any call after begin is enough to make the counter
        // visible.
        HuiHeLabel.gameObject.SetActive(true);
        // In PVE the total is fixed at 20 and TotalCount is ignored; for example CurrentCount 3
        // shows "3/20" there, while elsewhere with TotalCount 15 it shows "3/15".
        if (PVZ_battlemanager.IsPVE)
        {
            HuiHeLabel.text = CurrentCount.ToString() + "/20";
        }
        else
        {
            HuiHeLabel.text = CurrentCount.ToString() + "/" + TotalCount.ToString();
        }
    }

    public void ShowBossTitle()
    {
        // Swaps the player and zombie headers for the boss header; Middle stays active so its
        // other contents remain, but the VS sprite inside it is hidden.
        PlayerTitle.gameObject.SetActive(false);
        ZombieTitle.gameObject.SetActive(false);
        BossFightTitle.gameObject.SetActive(true);

        Middle.gameObject.SetActive(true);
        VsSprite.gameObject.SetActive(false);
    }

    public void SetBossIco(Texture BossIco)
    {
        BossICO.mainTexture = BossIco;
    }

    public void SetBossName(string name)
    {
        BossName.text = name;
    }

    public void SetBossBlood(decimal hp,decimal hp_max)
    {
        // Negative health is clamped to zero so neither the number display nor the bar goes below
        // empty.
        if (hp < 0)
        {
            hp = 0;
        }
        // The number controller receives both values as strings, current first and maximum second.
        BossBloodNum.InitUI(new string[] { hp.ToString(), hp_max.ToString() });

        // The bar width is 517 units scaled by the health fraction; for example hp 250 of hp_max
        // 1000 gives ratio 0.25 and an x scale of 129.25, while the height stays 26.
        double ratio = System.Convert.ToDouble(hp) / System.Convert.ToDouble(hp_max);
        BossBlood.transform.localScale = new Vector3(517 * (float)ratio, 26, 1);
    }

    #region 血战
    /// <summary>
    /// xue zhan
    /// </summary>
    public void BeginXueZhan()
    {
        xuezhan.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hide the xue zhan.
    /// </summary>
    public void HideXueZhan()
    {
        xuezhan.gameObject.SetActive(false);
    }

    #endregion

    private void SetVipInfor(int VIP_grade, long VipEndTime, GameObject vip_grade, GameObject vip_obj)
    {
        // Grades 1 to 4 pick the matching "vN-1" sprite and show the badge, and grade 0 hides it;
        // any other value matches no case and leaves the badge's current scale and sprite as they
        // were.
        switch (VIP_grade)
        {
            case 0:  // 没开通
                vip_obj.transform.localScale = Vector3.zero;
                break;

            case 1:
                vip_grade.transform.GetComponent<UISprite>().spriteName = "v1-1";
                vip_obj.transform.localScale = Vector3.one;
                break;

            case 2:
                vip_grade.transform.GetComponent<UISprite>().spriteName = "v2-1";
                vip_obj.transform.localScale = Vector3.one;
                break;

            case 3:
                vip_grade.transform.GetComponent<UISprite>().spriteName = "v3-1";
                vip_obj.transform.localScale = Vector3.one;
                break;

            case 4:
                vip_grade.transform.GetComponent<UISprite>().spriteName = "v4-1";
                vip_obj.transform.localScale = Vector3.one;
                break;

        }

        // Expiry is checked after the switch, so an ended VIP period hides the badge even when a
        // grade was set; for example grade 3 with an end time earlier than
        // game_manager.GetTimeStamp() sets "v3-1" but ends with the badge scaled to zero.
        if ( VipEndTime - game_manager.GetTimeStamp() < 0)
        {
            vip_obj.transform.localScale = Vector3.zero;
        }

    }

    public void changeVipImage()
    {
        Debug.LogError("PVZ_battlemanager.battleType::" + PVZ_battlemanager.battleType);
            // The left badge always reflects the local player's own grade and VIP end time,
            // whatever the battle type.
            SetVipInfor(game_manager.Player.VIP_grade, game_manager.Player._VipTime, vip_grade, vip_obj);

        // For these four battle types, the same set for which initBattleTitle fills the right side
        // without any opponent data, the right badge is simply hidden.
        if (PVZ_battlemanager.battleType == (int)pvz_battlefieldType.computer || PVZ_battlemanager.battleType == (int)pvz_battlefieldType.crabattack
            || PVZ_battlemanager.battleType == (int)pvz_battlefieldType.battle_tower || PVZ_battlemanager.battleType == (int)pvz_battlefieldType.pvx_crusade)
        {//自己打电脑还有食人花小队
            vip_obj2.transform.localScale = Vector3.zero;
        }
        else if (PVZ_battlemanager.battleType == (int)pvz_battlefieldType.zrace)  // 玩家每日一斩
        {
            // In this branch the opponent's grade and end time come from defenderInfo.
            SetVipInfor(PVZ_battlemanager.defenderInfo.getVip_grade(), PVZ_battlemanager.defenderInfo.getVipEndTime(), vip_grade2, vip_obj2);
        }
        else if (PVZ_battlemanager.battleType == (int)pvz_battlefieldType.casterface)
        {//对方vip
            int DefenderVipGrade = 0;
            // The territory grade is held as a string; if it does not parse as an int, SetVipInfor
            // is not called and the right badge keeps whatever state it had.
            if (int.TryParse(PVZ_battlemanager.defenderVipGradeInTerritory, out DefenderVipGrade))
            {
                SetVipInfor(DefenderVipGrade, PVZ_battlemanager.defenderVipEtimeInTerritory, vip_grade2, vip_obj2);
            }
        }
    }

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);

        // The flag is set before skipBattle runs, so code reached from skipBattle already sees
        // IsSkip as true.
        if (gameObjName == "ButtonskipBattle")
        {
            PVZ_battlemanager.IsSkip = true;
            PVZ_battlemanager.skipBattle();
        }
    }

    public void initBattleTitle()
    {
        // The skip button check runs before the boss-fight return, so new players lose the button
        // in boss fights too.
        if (game_manager.Player.isNewPlayer)
        {
            skipButton.transform.localScale = Vector3.zero;
        }

        // Boss fights leave the side-by-side labels and VIP badges untouched; their header comes
        // from ShowBossTitle and the SetBoss methods instead.
        if (PVZ_battlemanager.IsBossFight)
            return;

        // For these types the right side is not read from any opponent data: it gets a localized
        // name, dashes for rank and score, an unknown level and a bundled zombie icon.
        if (PVZ_battlemanager.battleType == (int)pvz_battlefieldType.computer
            || PVZ_battlemanager.battleType == (int)pvz_battlefieldType.pvx_crusade
            || PVZ_battlemanager.battleType == (int)pvz_battlefieldType.battle_tower
            || PVZ_battlemanager.battleType == (int)pvz_battlefieldType.crabattack)
        {
            left_TeamLabel.text = game_manager.Player.NickName;
            right_TeamLabel.text = PVZ_XML_manager.getLanguageByName("@battle010");
            left_RankNum.text = "-";
            right_RankNum.text = "-";
            left_winCount.text = "-";
            right_winCount.text = "-";
            left_playerLv.text = "Lv:" + game_manager.Player.grade;
            right_playerLv.text = "Lv:??";

            // The material is copied so that setting its texture changes only this portrait and
            // not other widgets sharing the original material.
            left_UserImage.material = new Material(left_UserImage.material);
            PVZ_networkManager.beginImageNode(left_UserImage, game_manager.Player.faceUrl1);

            // The texture is checked right after beginImageNode; if it is still null at that
            // point, the portrait object is deactivated.
            if (left_UserImage.material.mainTexture == null)
            {
                left_UserImage.gameObject.SetActive(false);
            }

            right_UserImage.material = new Material(right_UserImage.material);
            // The review flag chooses between two bundled zombie icons; on the platform value
            // excluded by the inner checks no icon is loaded here, so the texture keeps whatever
            // the copied material held and may be hidden just below.
            if (AppleGenuineManager.isReviewingByApple())
            {
                if (game_manager.plantform != pvz_plantform.sina)
                {
                    right_UserImage.material.mainTexture = Resources.Load("PVZ/texture/zombieBattleIco_AppleReview") as Texture2D;
                }
            }
            else
            {
                if (game_manager.plantform != pvz_plantform.sina)
                {
                    right_UserImage.material.mainTexture = Resources.Load("PVZ/texture/zombieBattleIco") as Texture2D;
                }
            }
            if (right_UserImage.material.mainTexture == null)
            {
                right_UserImage.gameObject.SetActive(false);
            }
        }
        else if (PVZ_battlemanager.battleType == (int)pvz_battlefieldType.zrace)
        {
             // For zrace battles both sides show names, arena ranks and levels, with every
             // opponent value read from defenderInfo.
             left_TeamLabel.text = game_manager.Player.NickName;
             right_TeamLabel.text = PVZ_battlemanager.defenderInfo.getNickName();
             left_RankNum.text = game_manager.Player.arenaRank.ToString();
             right_RankNum.text = PVZ_battlemanager.defenderInfo.getAreanRank().ToString();
             left_winCount.text = "-";
             right_winCount.text = "-";
             left_playerLv.text = "Lv:" + game_manager.Player.grade;
             right_playerLv.text = "Lv:" + PVZ_battlemanager.defenderInfo.getGrade();

            left_UserImage.material = new Material(left_UserImage.material);
            PVZ_networkManager.beginImageNode(left_UserImage, game_manager.Player.faceUrl1);

            if (left_UserImage.material.mainTexture == null)
            {
                left_UserImage.gameObject.SetActive(false);
            }

            right_UserImage.material = new Material(right_UserImage.material);
            PVZ_networkManager.beginImageNode(right_UserImage, PVZ_battlemanager.defenderInfo.getFaceUrl());
        }
        else if (PVZ_battlemanager.battleType == (int)pvz_battlefieldType.casterface)
        {
             // The opponent's name, level and portrait URL come from the territory fields on
             // PVZ_battlemanager rather than from defenderInfo.
             left_TeamLabel.text = game_manager.Player.NickName;
             right_TeamLabel.text = PVZ_battlemanager.defenderNameInTerritory;
             left_RankNum.text = "-";
             right_RankNum.text = "-";
             left_winCount.text = "-";
             right_winCount.text = "-";
             left_playerLv.text = "Lv:" + game_manager.Player.grade;
             right_playerLv.text = "Lv:" + PVZ_battlemanager.defenderGradeInTerritory;

            left_UserImage.material = new Material(left_UserImage.material);
            PVZ_networkManager.beginImageNode(left_UserImage, game_manager.Player.faceUrl1);

            if (left_UserImage.material.mainTexture == null)
            {
                left_UserImage.gameObject.SetActive(false);
            }

            right_UserImage.material = new Material(right_UserImage.material);
            PVZ_networkManager.beginImageNode(right_UserImage, PVZ_battlemanager.defenderImageUrl);

            if (right_UserImage.material.mainTexture == null)
            {
                right_UserImage.gameObject.SetActive(false);
            }
        }
        else if (PVZ_battlemanager.battleType == (int)pvz_battlefieldType.woodenFish)
        {
            // Both sides share the same four localized title strings; only the per-side data below
            // differs.
            left_TitleNameCn.text = PVZ_XML_manager.getLanguageByName("@battleTitle006");
            left_TitleNameEn.text = PVZ_XML_manager.getLanguageByName("@battleTitle007");
            left_TitleIntCn.text = PVZ_XML_manager.getLanguageByName("@battleTitle008");
            left_TitleIntEn.text = PVZ_XML_manager.getLanguageByName("@battleTitle009");

            right_TitleNameCn.text = PVZ_XML_manager.getLanguageByName("@battleTitle006");
            right_TitleNameEn.text = PVZ_XML_manager.getLanguageByName("@battleTitle007");
            right_TitleIntCn.text = PVZ_XML_manager.getLanguageByName("@battleTitle008");
            right_TitleIntEn.text = PVZ_XML_manager.getLanguageByName("@battleTitle009");
           
             left_TeamLabel.text = PVZ_battlemanager.csOpponent.my.nickname;
             right_TeamLabel.text = PVZ_battlemanager.csOpponent.opponent.nickname;
             // In this layout the rank label holds the server name and the win-count label holds
             // the integral score, both taken as text from csOpponent.
             left_RankNum.text = PVZ_battlemanager.csOpponent.my.server_name;
             right_RankNum.text = PVZ_battlemanager.csOpponent.opponent.server_name;
             left_winCount.text = PVZ_battlemanager.csOpponent.my.integral;
             right_winCount.text = PVZ_battlemanager.csOpponent.opponent.integral;
             left_playerLv.text = "Lv:" + PVZ_battlemanager.csOpponent.my.grade;
             right_playerLv.text = "Lv:" + PVZ_battlemanager.csOpponent.opponent.grade;

            left_UserImage.material = new Material(left_UserImage.material);
            PVZ_networkManager.beginImageNode(left_UserImage, PVZ_battlemanager.csOpponent.my.face_url);

            if (left_UserImage.material.mainTexture == null)
            {
                left_UserImage.gameObject.SetActive(false);
            }

            right_UserImage.material = new Material(right_UserImage.material);
            PVZ_networkManager.beginImageNode(right_UserImage, PVZ_battlemanager.csOpponent.opponent.face_url);

            // Here the VIP badges are set through game_manager.CheckShowVip on the grade sprites,
            // which is why the final changeVipImage call excludes this battle type.
            game_manager.CheckShowVip(vip_grade.transform.GetComponent<UISprite>(), PVZ_battlemanager.csOpponent.my.vip_grade, PVZ_battlemanager.csOpponent.my.vip_etime, 0);
            game_manager.CheckShowVip(vip_grade2.transform.GetComponent<UISprite>(), PVZ_battlemanager.csOpponent.opponent.vip_grade, PVZ_battlemanager.csOpponent.opponent.vip_etime, 0);

        }
        else if (PVZ_battlemanager.battleType == (int)pvz_battlefieldType.territory_fromMail)
        {
            left_TitleNameCn.text = PVZ_XML_manager.getLanguageByName("@battleTitle006");
            left_TitleNameEn.text = PVZ_XML_manager.getLanguageByName("@battleTitle007");
            left_TitleIntCn.text = PVZ_XML_manager.getLanguageByName("@battleTitle008");
            left_TitleIntEn.text = PVZ_XML_manager.getLanguageByName("@battleTitle009");

            right_TitleNameCn.text = PVZ_XML_manager.getLanguageByName("@battleTitle006");
            right_TitleNameEn.text = PVZ_XML_manager.getLanguageByName("@battleTitle007");
            right_TitleIntCn.text = PVZ_XML_manager.getLanguageByName("@battleTitle008");
            right_TitleIntEn.text = PVZ_XML_manager.getLanguageByName("@battleTitle009");

             // Data comes from csFightLog, with the assailant on the left and the defender on the
             // right; labels are reused the same way as in the branch above.
             left_TeamLabel.text = PVZ_battlemanager.csFightLog.assailant.nickname;
             right_TeamLabel.text = PVZ_battlemanager.csFightLog.defender.nickname;
             left_RankNum.text = PVZ_battlemanager.csFightLog.assailant.server_name;
             right_RankNum.text = PVZ_battlemanager.csFightLog.defender.server_name;
             left_winCount.text = PVZ_battlemanager.csFightLog.assailant.integral;
             right_winCount.text = PVZ_battlemanager.csFightLog.defender.integral;
             left_playerLv.text = "Lv:" + PVZ_battlemanager.csFightLog.assailant.grade;
             right_playerLv.text = "Lv:" + PVZ_battlemanager.csFightLog.defender.grade;

            left_UserImage.material = new Material(left_UserImage.material);
            PVZ_networkManager.beginImageNode(left_UserImage, PVZ_battlemanager.csFightLog.assailant.face_url);

            right_UserImage.material = new Material(right_UserImage.material);
            PVZ_networkManager.beginImageNode(right_UserImage, PVZ_battlemanager.csFightLog.defender.face_url);

            game_manager.CheckShowVip(vip_grade.transform.GetComponent<UISprite>(), PVZ_battlemanager.csFightLog.assailant.vip_grade, PVZ_battlemanager.csFightLog.assailant.vip_etime, 0);
            game_manager.CheckShowVip(vip_grade2.transform.GetComponent<UISprite>(), PVZ_battlemanager.csFightLog.defender.vip_grade, PVZ_battlemanager.csFightLog.defender.vip_etime, 0);
        }


        // Every non-boss battle type except the two that already set badges through CheckShowVip
        // ends with changeVipImage, including types that matched none of the branches above.
        if (PVZ_battlemanager.battleType != (int)pvz_battlefieldType.woodenFish && PVZ_battlemanager.battleType != (int)pvz_battlefieldType.territory_fromMail)
        {
            changeVipImage();
        }
    }
}

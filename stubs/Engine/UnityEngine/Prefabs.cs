// Stand-in for prefab assets: a prefab is built from its script, with a child for each serialized component/GameObject field.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, where a prefab is a saved asset whose hierarchy, components and inspector
    /// values come from the asset file, this stub builds each prefab by reflection from its
    /// script's serialized fields and then patches it from the tables below. Any part, array
    /// length, child name, link or value missing from these tables is therefore absent in the built
    /// object, or is a fresh default component, even where the real prefab holds it.
    /// </summary>
    public static class Prefabs
    {
        // Prefab name -> class name, where they differ.
        public static readonly Dictionary<string, string> ClassOf = new Dictionary<string, string>
        {
            { "PVZ_VIPbuy", "PVZ_windowVipBuy" },
            { "PVZ_plantChoose", "PVZ_windowPlantChoose" },
            { "bgm", "AudioSource" },
            { "otherSound", "AudioSource" },
            { "PVZ_messagebox_lineError", "PVZ_messagebox_errorLine" },
            // chat
            // social
            // plants
            { "PVZ_battleTitle", "PVZ_windowBattleTitle" },
            // genius
            { "hitNumLabel", "PVZ_hitTextCtrl" },
            // dungeons
            { "PVZ_caveButton", "PVZ_buttonCave" },
            { "PVZ_windowCompound", "PVZ_windowCommpound" },
            // activitydungeons
            { "ActivityFubenDungeonsChoose", "ActivityDungeonsChooseWindow" },
            // jewelmine
            { "PVZ_jewelMineHelpTips", "PVZ_JewelMineHelpTipsWindow" },
            { "PVZ_JewelMinePassGateRewardTipsWindow", "PVZ_jewelMinePassGateRewardTipsWindow" },
            { "PVZ_JewelPassGatewindow", "PVZ_JewelPassGateWindow" },
            { "PVZ_JewelMineVipRewardWindow", "PVZ_JewelMineVipWindow" },
            // crossserver
            { "GuessRewardButtonEachGroup", "CrossServerButtonEachGroup" },
            { "PVZ_battleField", "PVZ_battleFiled" },
            // activities
            { "PVZ_limitTimeConsumeMoneyWindow", "PVZ_limitChargeMoneyWindow1" },
            { "PVZ_contestAwardWindow", "PVZ_contestAward" },
            { "PVZ_friendAwardWindow", "PVZ_fiendAwardWindow" },
        };

        // Array and List fields of components or GameObjects: how many children "<field><i>" (i from 0) the
        // prefab holds, by "Class.field", where the field's own initializer (an array of that length) does not say.
        public static readonly Dictionary<string, int> Counts = new Dictionary<string, int>
        {
            // chat
            // social
            // plants
            { "PVZ_windowBloodLiquid.tool_icons", 3 },
            { "PVZ_windowBloodLiquid.tool_amounts", 3 },
            { "PVZ_windowTagCompound_zhiwuqianghua.buttons", 1 },
            // genius
            { "PVZ_WindowGemsChange.toolNums", 2 },
            { "PVZ_WindowGemsChange.toolNames", 2 },
            // dungeons
            { "WindowStoneDungeonsLevelChoose.stoneDungeonsCaves", 6 },
            { "ButtonStoneDungeonsEachCave.xings", 3 },
            { "WindowStoneDungeonsCaveTips.RewardTexture", 3 },
            { "PVZ_window_cave_info_tips.awardInfo", 4 },
            { "WindowStoneDungeonsXingRank.rankItems", 10 },
            { "WindowStoneDungeonsXingReward.rewardBoxes", 3 },
            { "WindowStoneDungeonsXingReward.rewardTools", 4 },
            // activitydungeons
            // jewelmine
            { "PVZ_jewelMinePassGateRewardTipsWindow.RewardItemTransform", 4 },
            // crossserver
            { "CrossServerWindowFinal.nodeGroup", 15 },
            { "CrossServerWindowFinal.lineGroup1", 15 },
            { "CrossServerWindowFinal.lineGroup2", 15 },
            { "CrossServerWindowFinal.nameGroup", 16 },
            { "CrossServerReadyAttack.playerOrgIco", 5 },
            { "CrossServerReadyAttack.playerOrgQuality", 5 },
            { "CrossServerReadyAttack.meOrgIco", 5 },
            { "CrossServerReadyAttack.meOrgQuality", 5 },
            { "CrossServerWindowRankReward.rankRewards", 4 },
            { "CrossServerWindowRankReward.boxSprite", 5 },
            { "CrossServerWindowRankReward.haveReceived", 5 },
            // activities
            { "PVZ_ChongZhiActivity.ActivityChongZhiButton", 4 },
        };

        // Parts that the code finds by name or path rather than by field: prefab name (or class name) -> entries
        // "path/below/the/root:Type,Type" (":Type" for the root itself); missing objects on the path are made.
        public static readonly Dictionary<string, string[]> Parts = new Dictionary<string, string[]>
        {
            // shared
            { "PVZ_Window_msgItemOption", new[] { "Add_count:NGUI_buttonBase", "reduction_count:NGUI_buttonBase", "Button_sure:NGUI_buttonBase", "Button_cancel:NGUI_buttonBase" } },
            { "PVZ_newPlayer_win", new[] { "font/textback:UISlicedSprite" } },
            // chat
            { "PVZ_WindowChat", new[] { "textFieldPanel/welcome:UILabel", "menu/ButtonPersonalChat:NGUI_buttonBase", "menu/CloseMenu:NGUI_buttonBase" } },
            { "PVZ_ButtonNormalChatMessage", new[] { "ButtonNameCollider:BoxCollider" } },
            // social
            // (PVZ_windowMain's FriendTrans:PVZ_buttonFriend is in the dungeons row of PVZ_windowMain)
            { "PVZ_inviteWindow", new[] { "InviteRewardTemplate/rewardCount:UILabel", "InviteRewardTemplate/Background:UITexture", "InviteRewardTemplate/RewardImg:PVZ_inviteTips",
                "InviteRewardTemplate/GetReward:UIButton,UISprite", "InviteRewardTemplate/InviteFriendNumber/NumberOne/Number1:UISprite", "InviteRewardTemplate/InviteFriendNumber/NumberTwo/Number1:UISprite",
                "InviteRewardTemplate/InviteFriendNumber/NumberTwo/Number2:UISprite", "InviteRewardTemplate/InviteFriendNumber/NumberThree/Number1:UISprite", "InviteRewardTemplate/InviteFriendNumber/NumberThree/Number2:UISprite",
                "InviteRewardTemplate/InviteFriendNumber/NumberThree/Number3:UISprite", "MyInviteCode/InviteCodeLabel:UILabel", "GetInviteCodeButton:BoxCollider" } },
            { "PVZ_Window_Invitation", new[] { "sure:PVZ_Window_Invitation_sureButton", "cancel:PVZ_Window_Invitation_cancelButton" } },
            { "PVZ_windowInputName", new[] { "content/face:UISprite", "button_left:NGUI_buttonBase", "button_right:NGUI_buttonBase" } },
            // plants
            { "PVZ_windowQianghua", new[] { "root/pinzhi_labels/pinzhi_label1:UISprite", "root/pinzhi_labels/pinzhi_label2:UISprite", "root/grow_labels/grow_label1:UILabel", "root/grow_labels/grow_label2:UILabel", "root/skill_strengthen_label" } },
            { "PVZ_battleTitle", new[] { "vip_grade:UISprite", "vip_grade2:UISprite" } },
            // genius
            { "NGUI_TapContentBase", new[] { "TagButton_0:PVZ_TagbuttonBase", "TagButton_1:PVZ_TagbuttonBase" } },
            { "PVZ_window_plantGenius", new[] { ":BoxCollider" } },
            { "PVZ_windowPlantGeniusHelpTips", new[] { ":BoxCollider" } },
            { "PVZ_windowGemsChangeHelpTips", new[] { ":BoxCollider" } },
            { "PVZ_windowGeniusPlantWarehouse", new[] { "plants:contentGeniusPlant", "plants/plant0:PVZ_buttonMyPlant_gems,UIButton", "plants/plant1:PVZ_buttonMyPlant_gems,UIButton", "plants/plant2:PVZ_buttonMyPlant_gems,UIButton", "plants/plant3:PVZ_buttonMyPlant_gems,UIButton", "plants/plant4:PVZ_buttonMyPlant_gems,UIButton", "plants/plant5:PVZ_buttonMyPlant_gems,UIButton", "plants/plant6:PVZ_buttonMyPlant_gems,UIButton", "plants/plant7:PVZ_buttonMyPlant_gems,UIButton", "plants/plant8:PVZ_buttonMyPlant_gems,UIButton", "plants/plant9:PVZ_buttonMyPlant_gems,UIButton", "plants/plant10:PVZ_buttonMyPlant_gems,UIButton", "plants/plant11:PVZ_buttonMyPlant_gems,UIButton", "next_btn:NGUI_buttonBase", "prev_btn:NGUI_buttonBase" } },
            { "PVZ_WindowGemsChange", new[] { "gems:PVZ_contentGems", "gems/gem0:PVZ_buttonMyTool_gems", "gems/gem1:PVZ_buttonMyTool_gems", "gems/gem2:PVZ_buttonMyTool_gems", "gems/gem3:PVZ_buttonMyTool_gems", "gems/gem4:PVZ_buttonMyTool_gems", "gems/gem5:PVZ_buttonMyTool_gems", "tool1:UITexture,PVZ_WindowGemsTipsBehaviour", "tool2:UITexture,PVZ_WindowGemsTipsBehaviour", "BtPreGem:NGUI_buttonBase", "BtNextGem:NGUI_buttonBase" } },
            // dungeons
            { "PVZ_windowMain", new[] { "PVZ_button_Dungeons:PVZ_button_Dungeons", "FriendTrans:PVZ_buttonFriend" } },
            { "WindowStoneDungeons", new[] { "ButtonStoneDungeonsHelpTips:ButtonStoneDungeonsHelpTips" } },
            { "WindowStoneDungeonsLevelChoose", new[] { "ButtonStoneDungeonsHelpTips:ButtonStoneDungeonsHelpTips" } },
            { "PVZ_plantChoose", new[] { "showCaveTipsButton:showCaveTipsButton" } },
            { "PVZ_window_cave_info_tips", new[] { "root" } },
            { "PVZ_windowCaveChoose", new[] { "buyBook6:PVZ_buttonbuyBookInCave", "buyBook7:PVZ_buttonbuyBookInCave" } },
            // activitydungeons
            {
                "WindowActivityDungeonsChapter", new[] { "ChapterPanel/containPanel:UIGrid", "LevelsPanel:ActivityDungeonsLevelsManager",
                    "LevelsPanel/ItemRoot:UIGrid" }.Concat(Enumerable.Range(1, 12).Select(i => "LevelsPanel/LevelsItemTemplate/ChapterButton" + i + ":ActivityLevelItem")).ToArray()
            },
            { "WindowActivityDungeonsGate", Enumerable.Range(1, 12).Select(i => "LevelsPanel/ChapterButton" + i + ":ActivityGateItem").ToArray() },
            // jewelmine
            { "PVZ_jewelMineTitle", new[] { "oneNumberRoot/Number1:UISprite", "oneNumberRoot/Number2:UISprite", "oneNumberRoot/Number3:UISprite", "twoNumberRoot/Number1:UISprite", "twoNumberRoot/Number2:UISprite", "twoNumberRoot/Number3:UISprite", "LeftAttackoneNumberRoot/Number1:UISprite", "LeftAttackoneNumberRoot/Number2:UISprite", "LeftAttackoneNumberRoot/Number3:UISprite", "LeftAttacktwoNumberRoot/Number1:UISprite", "LeftAttacktwoNumberRoot/Number2:UISprite", "LeftAttacktwoNumberRoot/Number3:UISprite", "gatePercentageRoot/Number1:UISprite", "gatePercentageRoot/Number2:UISprite", "gatePercentageRoot/Number3:UISprite", "baoJIPercentageRoot/Number1:UISprite", "baoJIPercentageRoot/Number2:UISprite", "baoJIPercentageRoot/Number3:UISprite",
                "aimTarget:UISprite", "maxBaojiTimeSprite:UISprite", "BossSprite:UISprite", "PassReward:UIButton", "AddAttackTime:UIButton",
                "ReturnButton:UIButton", "VipButton:UIButton", "HelpButton:UIButton,PVZ_JewelMineHelpTips", "HPBar:UISlider", "SmallHPBar:UISlider",
                "BaojiProgressBar:UISlider", "GateProgressBar:UISlider", "Root", "ZombiePosition/ZombiePosition0", "ZombiePosition/ZombiePosition1", "ZombiePosition/ZombiePosition2", "ZombiePosition/ZombiePosition3", "ZombiePosition/ZombiePosition4", "ZombiePosition/ZombiePosition5",
                "OkButton:BoxCollider,UISlicedSprite" } },
            { "PVZ_JewelPassGateWindow", new[] { "OneNumberRoot/Number1:UISprite", "OneNumberRoot/Number2:UISprite", "TwoNumberRoot/Number1:UISprite", "TwoNumberRoot/Number2:UISprite" } },
            { "JewelMinePassGateRewardContent", new[] { "Slot1:UITexture", "Slot1/Label:UILabel", "Slot1/Num:UILabel", "Slot2:UITexture", "Slot2/Label:UILabel", "Slot2/Num:UILabel", "Slot3:UITexture", "Slot3/Label:UILabel", "Slot3/Num:UILabel", "Slot4:UITexture", "Slot4/Label:UILabel", "Slot4/Num:UILabel" } },
            { "PVZ_jewelMinePassGateRewardTipsWindow", new[] { "RewardItemTransform0/Icon:UITexture", "RewardItemTransform0/ItemName:UILabel", "RewardItemTransform0/count:UILabel", "RewardItemTransform1/Icon:UITexture", "RewardItemTransform1/ItemName:UILabel", "RewardItemTransform1/count:UILabel", "RewardItemTransform2/Icon:UITexture", "RewardItemTransform2/ItemName:UILabel", "RewardItemTransform2/count:UILabel", "RewardItemTransform3/Icon:UITexture", "RewardItemTransform3/ItemName:UILabel", "RewardItemTransform3/count:UILabel" } },
            { "PVZ_JewelMineVipWindow", new[] { "ContinueVipButton/Label:UILabel" } },
            // crossserver
            { "CrossServerWindowGuessReward", new[] { "contentAll:UITable", "contentGuessed:UITable", "ButtonAll:NGUI_buttonBase", "ButtonGuessed:NGUI_buttonBase" } },
            { "CrossServerWindowRankReward", new[] { "ButtonReceiveReward:NGUI_buttonBase" } },
            { "CrossServerWindowApply", new[] { "ButtonApply:NGUI_buttonBase" } },
            { "CrossServerShopBOX", new[] { "item01:CrossServerShopBOXItem", "item02:CrossServerShopBOXItem", "item03:CrossServerShopBOXItem",
                "item04:CrossServerShopBOXItem", "item05:CrossServerShopBOXItem", "item06:CrossServerShopBOXItem", "item07:CrossServerShopBOXItem",
                "item08:CrossServerShopBOXItem", "item09:CrossServerShopBOXItem", "item10:CrossServerShopBOXItem", "item11:CrossServerShopBOXItem",
                "item12:CrossServerShopBOXItem" } },
            // activities
            { "UIButton", new[] { "Label:UILabel", "Background:UISlicedSprite" } },
            { "PVZ_window_activity", new[] { "Button_30:NGUI_buttonBase", "Button_50:NGUI_buttonBase", "Button_90:NGUI_buttonBase", "Button_3:NGUI_buttonBase", "Button_6:NGUI_buttonBase", "Button_10:NGUI_buttonBase", "Button_15:NGUI_buttonBase" } },
            { "WindowActivityCZLB", new[] { "ActivityTypeTabSystem/ButtonCurrent:TabSystemButtonSpriteType", "ActivityTypeTabSystem/ButtonLast:TabSystemButtonSpriteType", "ButtonGetReward:NGUI_buttonBase" } },
            { "WindowActivityCZSL", new[] { "ActivityTypeTabSystem/ButtonCurrent:TabSystemButtonSpriteType", "ActivityTypeTabSystem/ButtonLast:TabSystemButtonSpriteType", "ButtonGetReward:NGUI_buttonBase" } },
            { "WindowActivityLJCZ", new[] { "ActivityTypeTabSystem/ButtonCurrent:TabSystemButtonSpriteType", "ActivityTypeTabSystem/ButtonLast:TabSystemButtonSpriteType", "ButtonGetReward:NGUI_buttonBase" } },
            { "WindowActivityXSCZ", new[] { "ActivityTypeTabSystem/ButtonCurrent:TabSystemButtonSpriteType", "ActivityTypeTabSystem/ButtonLast:TabSystemButtonSpriteType", "ButtonGetReward:NGUI_buttonBase" } },
            { "WindowActivityPMHD", new[] { "ActivityTypeTabSystem/ButtonCurrent:TabSystemButtonSpriteType", "ActivityTypeTabSystem/ButtonLast:TabSystemButtonSpriteType", "ButtonGetReward:NGUI_buttonBase" } },
            { "WindowActivityXFJL", new[] { "ButtonGetReward:NGUI_buttonBase" } },
            { "WindowActivityAYHD", new[] { "ButtonToCave:NGUI_buttonBase" } },
            { "PVZ_GroupBuying", new[] { "MyScoreLabel/myScore:UILabel", "RewardItemTemplate/BuyTex:UITexture,ButtonActivityTool", "RewardItemTemplate/Score:UILabel", "RewardItemTemplate/ExChangeButton:UIButton", "BuyGood1/NowPrice:UILabel", "BuyGood1/OldPrice:UILabel", "BuyGood1/LimitTime:UILabel", "BuyGood1/BuyTex:UITexture,ButtonActivityTool", "BuyGood1/BuyButton:UIButton", "BuyGood2/NowPrice:UILabel", "BuyGood2/OldPrice:UILabel", "BuyGood2/LimitTime:UILabel", "BuyGood2/BuyTex:UITexture,ButtonActivityTool", "BuyGood2/BuyButton:UIButton" } },
            { "PVZ_ChongZhiActivity", new[] { "ActivityChongZhiButton0:CelebrationContenButton", "ActivityChongZhiButton0/ActivityCount:UILabel", "ActivityChongZhiButton0/Background:UISlicedSprite", "ActivityChongZhiButton0/ActivityCountBG:UISlicedSprite", "ActivityChongZhiButton1:CelebrationContenButton", "ActivityChongZhiButton1/ActivityCount:UILabel", "ActivityChongZhiButton1/Background:UISlicedSprite", "ActivityChongZhiButton1/ActivityCountBG:UISlicedSprite", "ActivityChongZhiButton2:CelebrationContenButton", "ActivityChongZhiButton2/ActivityCount:UILabel", "ActivityChongZhiButton2/Background:UISlicedSprite", "ActivityChongZhiButton2/ActivityCountBG:UISlicedSprite", "ActivityChongZhiButton3:CelebrationContenButton", "ActivityChongZhiButton3/ActivityCount:UILabel", "ActivityChongZhiButton3/Background:UISlicedSprite", "ActivityChongZhiButton3/ActivityCountBG:UISlicedSprite" } },
        };

        // A field's child named otherwise than the field, where the code compares the object's name, or placed below
        // objects of its own ("holder/name"): "Class.field" -> name.
        public static readonly Dictionary<string, string> Names = new Dictionary<string, string>
        {
            // chat
            { "PVZ_WindowChat.buttonAddFriends", "menu/buttonAddFriends" },
            { "PVZ_WindowChat.menuBack", "menu/menuBack" },
            // social
            { "PVZ_windowInputName.button_OK", "button_ok" },
            { "PVZ_windowInputName.leftbutton", "button_left" },
            { "PVZ_windowInputName.rightbutton", "button_right" },
            // plants
            // genius
            // dungeons
            { "WindowDungeonsChoose.Stone", "ButtonStone" },
            { "WindowDungeonsChoose.HuoDong", "ButtonHuoDong" },
            { "WindowDungeonsChoose.World", "ButtonWorld" },
            { "WindowDungeonsChoose.JuQing", "ButtonJuQing" },
            { "WindowStoneDungeons.BinDao", "ButtonBinDao" },
            { "WindowStoneDungeons.GuangMing", "ButtonGuangMing" },
            { "WindowStoneDungeons.GuLaoShuWu", "ButtonGuLaoShuWu" },
            { "WindowStoneDungeons.HeiAnZhiTa", "ButtonHeiAnZhiTa" },
            { "WindowStoneDungeons.JiangShiFenChang", "ButtonJiangShiFenChang" },
            { "WindowStoneDungeons.MoRiHuoShan", "ButtonMoRiHuoShan" },
            { "WindowStoneDungeons.ShenMiDongXue", "ButtonShenMiDongXue" },
            { "WindowStoneDungeons.TianKongZhiDao", "ButtonTianKongZhiDao" },
            { "WindowStoneDungeons.WangLingZhaoZhe", "ButtonWangLingZhaoZhe" },
            // activitydungeons
            { "WindowActivityDungeonsChapter.containPanel", "ChapterPanel/containPanel" },
            // jewelmine
            // crossserver
            { "CrossServerWindowRankReward.buttonReceive", "ButtonReceiveReward" },
            { "CrossServerWindowApply.apply", "ButtonApply" },
            { "CrossServerReadyAttack.buttonPNext", "palyerNext" },
            { "CrossServerReadyAttack.buttonMNext", "meNext" },
            { "CrossServerReadyAttackOver.sure", "ButtonOK" },
            { "CrossServerReadyAttackOver.share_bt", "ButtonShare" },
            { "CrossServerWindowFightOver.sure", "ButtonOK" },
            { "CrossServerWindowFightOver.share_bt", "ButtonShare" },
            // activities
            { "PVZ_window_activity.button_30", "Button_30" },
            { "PVZ_window_activity.button_50", "Button_50" },
            { "PVZ_window_activity.button_90", "Button_90" },
            { "PVZ_window_activity.button_03", "Button_3" },
            { "PVZ_window_activity.button_06", "Button_6" },
            { "PVZ_window_activity.button_10", "Button_10" },
            { "PVZ_window_activity.button_15", "Button_15" },
            { "WindowActivityCZLB.GetReward", "ButtonGetReward" },
            { "WindowActivityCZSL.getReward", "ButtonGetReward" },
            { "WindowActivityLJCZ.getReward", "ButtonGetReward" },
            { "WindowActivityXSCZ.getReward", "ButtonGetReward" },
            { "WindowActivityXFJL.GetReward", "ButtonGetReward" },
            { "WindowActivityPMHD.GetReward", "ButtonGetReward" },
            { "WindowActivityAYHD.EnterButton", "ButtonToCave" },
            { "PVZ_GroupBuying.BuyToolItem1", "BuyGood1" },
            { "PVZ_GroupBuying.BuyToolItem2", "BuyGood2" },
        };

        // Inspector links between parts: prefab name (or class name) -> entries "ownerPath.field=path,path" that set
        // the field (a component, GameObject, array or List) of the component at ownerPath ("" for the root) to
        // the objects at those paths (their component of the field's element type); "field=" leaves a field the
        // prefab holds empty (null), where the code makes that object itself; the path "." is the root.
        public static readonly Dictionary<string, string[]> Links = new Dictionary<string, string[]>
        {
            // chat
            // social
            // plants
            { "PVZ_button_garden_chooseplant", new[] { "tmpxx=" } },
            // genius
            { "PVZ_window_activity", new[] { "tap.tapButtonList=tap/TagButton_0,tap/TagButton_1", "tap/TagButton_0.parentTapContent=tap", "tap/TagButton_1.parentTapContent=tap" } },
            { "PVZ_window_plantGenius", new[] { "pgp.mengGongRoot=pgp/mengGong", "pgp.qiangZhongRoot=pgp/qiangZhuang", "pgp.JiZhongRoot=pgp/JiZhong", "pgp.HuanYinRoot=pgp/HuanYin", "pgp.JiFengRoot=pgp/JiFeng", "pgp.GuangDunRoot=pgp/GuangDun", "pgp.PoJiRoot=pgp/PoJi", "pgp.DuWuRoot=pgp/DuWu", "pgp.JingHuaRoot=pgp/JingHua" } },
            { "PVZ_windowGeniusPlantWarehouse", new[] { "contentBase=plants" } },
            { "PVZ_WindowGemsChange", new[] { "contentBase=gems", "toolIcos=tool1,tool2", "buttonNextPre=BtPreGem,BtNextGem" } },
            // dungeons
            // activitydungeons
            // jewelmine
            // crossserver
            { "CrossServerWindowRankReward", new[] { "rankRewards0.fatherWin=.", "rankRewards1.fatherWin=.", "rankRewards2.fatherWin=.", "rankRewards3.fatherWin=." } },
            // activities
            { "WindowActivityCZLB", new[] { "ActivityTypeTabSystem.TabList=ActivityTypeTabSystem/ButtonCurrent,ActivityTypeTabSystem/ButtonLast" } },
            { "WindowActivityCZSL", new[] { "ActivityTypeTabSystem.TabList=ActivityTypeTabSystem/ButtonCurrent,ActivityTypeTabSystem/ButtonLast" } },
            { "WindowActivityLJCZ", new[] { "ActivityTypeTabSystem.TabList=ActivityTypeTabSystem/ButtonCurrent,ActivityTypeTabSystem/ButtonLast" } },
            { "WindowActivityXSCZ", new[] { "ActivityTypeTabSystem.TabList=ActivityTypeTabSystem/ButtonCurrent,ActivityTypeTabSystem/ButtonLast" } },
            { "WindowActivityPMHD", new[] { "ActivityTypeTabSystem.TabList=ActivityTypeTabSystem/ButtonCurrent,ActivityTypeTabSystem/ButtonLast", "EachRankTabSystem.TabList=A,B,C" } },
            { "PVZ_scholarshipWindow", new[] { "content=pg" } },
        };

        // Inspector values of plain fields (texts, numbers, flags): prefab name (or class name) -> entries
        // "ownerPath.field=value" ("field=value" for the root's own component; class-name rows apply wherever that
        // class is built).
        public static readonly Dictionary<string, string[]> Values = new Dictionary<string, string[]>
        {
            // chat
            // social
            { "PVZ_windowFriends", new[] { "windowAnim=ScaleOutBack" } },
            { "PVZ_InviteTipsWindow", new[] { "DestroyWhenClose=True" } },
            // plants
            // genius
            { "PVZ_windowPlantGeniusPropToolTip", new[] { "DestroyWhenClose=True" } },
            { "PVZ_windowPlantGeniusToolTip", new[] { "DestroyWhenClose=True" } },
            // dungeons
            { "ButtonEachStoneDungeons", new[] { "WindowTipsName=WindowStoneDungeonsTip" } },
            { "ButtonStoneDungeonsEachCave", new[] { "WindowTipsName=WindowStoneDungeonsCaveTips" } },
            { "PVZ_windowCaveChoose", new[] { "buyBook6.whichBook=6", "buyBook7.whichBook=7" } },
            // activitydungeons
            // jewelmine
            // crossserver
            // activities
            { "ButtonActivityTool", new[] { "WindowTipsName=WindowActivityToolTips" } },
        };

        // Parts that start hidden, where the code shows them only while a hold lasts: "Class.field".
        public static readonly HashSet<string> Hidden = new HashSet<string>
        {
            // dungeons
            "WindowStoneDungeons.HelpTips",
            "WindowStoneDungeonsLevelChoose.HelpTips",
            // crossserver
            "CrossServerWindowGuess.windowOrgTips",
            "CrossServerWindowRankReward.WindowToolTips",
        };

        // Art and effect prefabs that are not here: a Resources path prefix -> the parts of the blank object
        // that stands in for each prefab under it (same entries as Parts; none for a bare object).
        public static readonly Dictionary<string, string[]> Art = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "PVZ/effect/", new string[0] },
            // chat
            // social
            // plants
            // genius
            { "PVZ/orgabisms/", new[] { ":PVZ_organisms_ctrl" } },
            // dungeons
            { "ButtonEachCaveFirstThroughEffect", new string[0] },
            // activitydungeons
            // jewelmine
            { "PVZ/effect/jewelMine/Prefabs/", new[] { "Animation:BoneAnimation" } },
            // crossserver
            // activities
        };

        /// <summary>
        /// This stub fills nested fields only down to MaxDepth levels below the prefab root (the
        /// root part is depth 1). Parts at depth 4 are added to their objects, but their own fields
        /// stay null and their Parts rows are not applied. A class that is already being filled
        /// higher up the same chain is also left unfilled, so a component type that holds itself
        /// ends with a null field. A real Unity prefab carries references at any depth.
        /// </summary>
        const int MaxDepth = 3;
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        // A new prefab asset (not in the scene) for that prefab name, or null when no component class has that name.
        internal static GameObject Build(string prefabName)
        {
            string className;
            Type type = FindType(ClassOf.TryGetValue(prefabName, out className) ? className : prefabName);
            if (type == null) return null;
            GameObject go = new GameObject(prefabName, true);
            if (DerivesFrom(type, "NGUI_windowBase"))
            {
                Type panel = FindType("UIPanel");
                if (panel != null) go.AddComponent(panel);
            }
            Component main = AddPart(go, type);
            Complete(main, 1, new HashSet<Type>());
            string[] parts;
            if (prefabName != type.Name && Parts.TryGetValue(prefabName, out parts)) AddParts(go, parts, 1);
            string[] links;
            if (Links.TryGetValue(prefabName, out links) || Links.TryGetValue(type.Name, out links)) Link(go, links);
            string[] values;
            if (prefabName != type.Name && Values.TryGetValue(prefabName, out values)) SetValues(go, values);
            foreach (UIPopupList list in go.GetComponentsInChildren<UIPopupList>(true))
                if (list.eventReceiver == null) list.eventReceiver = go;
            return go;
        }

        // The blank stand-in for an art or effect prefab under a path of the Art table, or null.
        internal static GameObject BuildArt(string path)
        {
            string best = null;
            foreach (string prefix in Art.Keys)
                if (path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) && (best == null || prefix.Length > best.Length)) best = prefix;
            if (best == null) return null;
            // The object that stands in for an art or effect prefab is named after the last path
            // segment and holds only the Art table's parts. It has no meshes, sprites, particles
            // or animation data, unlike the real asset that Unity's Resources would return for
            // that path.
            GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
            AddParts(go, Art[best], 1);
            return go;
        }

        // Entries "path:Type,Type" below root: each object on the path made when missing, each type added and filled.
        static void AddParts(GameObject root, string[] entries, int depth)
        {
            foreach (string entry in entries)
            {
                int colon = entry.LastIndexOf(':');
                string path = colon < 0 ? entry : entry.Substring(0, colon);
                Transform at = Holder(root, path);
                if (colon < 0) continue;
                foreach (string typeName in entry.Substring(colon + 1).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Type t = FindType(typeName.Trim());
                    if (t == null) throw new ArgumentException("Prefabs: no component class " + typeName);
                    if (t == typeof(Transform) || at.go.GetComponent(t) != null) continue;
                    Complete(AddPart(at.go, t), depth + 1, new HashSet<Type>());
                }
            }
        }

        // A new part filled as deep as MaxDepth, then given the parts that the Parts table names for its class.
        static void Complete(Component part, int depth, HashSet<Type> path)
        {
            if (part == null || part is Transform) return;
            Type t = part.GetType();
            if (depth <= MaxDepth && !path.Contains(t))
            {
                path.Add(t);
                Fill(part, depth, path);
                path.Remove(t);
            }
            string[] parts;
            if (depth <= MaxDepth && Parts.TryGetValue(t.Name, out parts)) AddParts(part.go, parts, depth);
            string[] values;
            if (Values.TryGetValue(t.Name, out values)) SetValues(part.go, values);
        }

        // Entries "ownerPath.field=value": the plain field of the component at ownerPath set to the value.
        static void SetValues(GameObject root, string[] entries)
        {
            foreach (string entry in entries)
            {
                Component target;
                FieldInfo field = EntryField(root, entry, out target);
                string value = entry.Substring(entry.IndexOf('=') + 1);
                field.SetValue(target, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, value)
                    : Convert.ChangeType(value, field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        // The field an entry "ownerPath.field=..." names and the component at ownerPath ("" for root) that has it.
        static FieldInfo EntryField(GameObject root, string entry, out Component target)
        {
            string left = entry.Substring(0, entry.IndexOf('='));
            int dot = left.LastIndexOf('.');
            Transform owner = dot < 0 ? root.tr : root.tr.Find(left.Substring(0, dot));
            string fieldName = left.Substring(dot + 1);
            FieldInfo field = null;
            target = null;
            if (owner != null)
                foreach (Component c in owner.go.components)
                    if (!(c is Transform) && (field = Array.Find(Serialization.Fields(c.GetType()), fi => fi.Name == fieldName)) != null) { target = c; break; }
            if (target == null) throw new ArgumentException("Prefabs: no field " + left + " in " + root.name);
            return field;
        }

        // The object at that path below root ("" for root itself), each missing object on the way made.
        static Transform Holder(GameObject root, string path)
        {
            Transform at = root.tr;
            if (path.Length > 0)
                foreach (string name in path.Split('/'))
                {
                    Transform next = at.Find(name);
                    if (next == null)
                    {
                        GameObject child = new GameObject(name, true);
                        child.tr.Attach(at);
                        next = child.tr;
                    }
                    at = next;
                }
            return at;
        }

        // The component of that type on go (added when missing), with a collider where it takes the pointer.
        static Component AddPart(GameObject go, Type type)
        {
            Component c = type == typeof(Transform) ? go.tr : go.GetComponent(type) ?? go.AddComponent(type);
            if ((DerivesFrom(type, "NGUI_buttonBase") || DerivesFrom(type, "UIButtonColor") || DerivesFrom(type, "UIImageButton") || TakesPointer(type))
                && go.GetComponent<Collider>() == null)
                go.AddComponent<BoxCollider>();
            return c;
        }

        // A child named after each serialized GameObject/component field (window links stay null), filled the same way.
        static void Fill(Component owner, int depth, HashSet<Type> path)
        {
            foreach (FieldInfo f in Serialization.Fields(owner.GetType()))
            {
                Type t = f.FieldType;
                if (f.IsDefined(typeof(HideInInspector), false)) continue;
                if (t.IsArray || Serialization.IsList(t))
                {
                    FillArray(owner, f, depth, path);
                    continue;
                }
                if (!(f.GetValue(owner) is null)) continue;
                bool isObject = t == typeof(GameObject);
                if (isObject && owner.GetType().Assembly == typeof(Component).Assembly) continue;
                if (!isObject && (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t == typeof(Component)
                    || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || DerivesFrom(t, "NGUI_windowBase") || path.Contains(t)))
                    continue;
                string childName;
                if (!Names.TryGetValue(owner.GetType().Name + "." + f.Name, out childName)) childName = f.Name;
                int slash = childName.LastIndexOf('/');
                GameObject child = new GameObject(childName.Substring(slash + 1), true);
                child.tr.Attach(slash < 0 ? owner.transform : Holder(owner.go, childName.Substring(0, slash)));
                if (Hidden.Contains(owner.GetType().Name + "." + f.Name)) child.SetActive(false);
                if (isObject) { f.SetValue(owner, child); continue; }
                Component part = AddPart(child, t);
                f.SetValue(owner, part);
                Complete(part, depth + 1, path);
            }
        }

        // Entries "ownerPath.field=path,path": the field of the component at ownerPath set to the objects at the paths.
        static void Link(GameObject root, string[] entries)
        {
            foreach (string entry in entries)
            {
                Component target;
                FieldInfo field = EntryField(root, entry, out target);
                string[] paths = entry.Substring(entry.IndexOf('=') + 1).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                Type ft = field.FieldType;
                Type element = ft.IsArray ? ft.GetElementType() : Serialization.IsList(ft) ? ft.GetGenericArguments()[0] : ft;
                Array values = Array.CreateInstance(element, paths.Length);
                for (int i = 0; i < paths.Length; i++)
                {
                    Transform at = paths[i] == "." ? root.tr : root.tr.Find(paths[i]);
                    if (at == null) throw new ArgumentException("Prefabs: no part " + paths[i] + " in " + root.name);
                    values.SetValue(element == typeof(GameObject) ? at.go : at.go.GetComponent(element), i);
                }
                if (ft.IsArray) field.SetValue(target, values);
                else if (Serialization.IsList(ft))
                {
                    System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(ft);
                    foreach (object o in values) list.Add(o);
                    field.SetValue(target, list);
                }
                else field.SetValue(target, paths.Length > 0 ? values.GetValue(0) : null);
            }
        }

        // An array or List of components or GameObjects: children "<field><i>", as many as Counts or the initializer says.
        static void FillArray(Component owner, FieldInfo f, int depth, HashSet<Type> path)
        {
            Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
            bool isObject = t == typeof(GameObject);
            if (!isObject && (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t == typeof(Component)
                || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || DerivesFrom(t, "NGUI_windowBase")))
                return;
            System.Collections.IList current = f.GetValue(owner) as System.Collections.IList;
            int count;
            if (!Counts.TryGetValue(owner.GetType().Name + "." + f.Name, out count)) count = f.FieldType.IsArray && current != null ? current.Count : 0;
            // When neither Counts nor a non-empty array initializer gives a length, this stub
            // leaves the field exactly as its initializer set it, which may be null. Unity's
            // serializer never leaves a serialized array or List field null after loading a
            // prefab; it supplies an empty one.
            if (count == 0) return;
            Array array = Array.CreateInstance(t, count);
            for (int i = 0; i < count; i++)
            {
                object existing = current != null && i < current.Count ? current[i] : null;
                // An element that the initializer already set to a live object is kept as it is
                // rather than replaced. A null slot, or one holding a destroyed object, gets a new
                // child named after the field and its index (for example "rankItems0").
                if (existing is Object && (Object)existing != null) { array.SetValue(existing, i); continue; }
                GameObject child = new GameObject(f.Name + i, true);
                child.tr.Attach(owner.transform);
                if (isObject) { array.SetValue(child, i); continue; }
                Component part = AddPart(child, t);
                array.SetValue(part, i);
                Complete(part, depth + 1, path);
            }
            if (f.FieldType.IsArray) f.SetValue(owner, array);
            else
            {
                System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(f.FieldType);
                foreach (object o in array) list.Add(o);
                f.SetValue(owner, list);
            }
        }

        // A script of the game that takes clicks, presses or drags (its own OnClick/OnPress/OnDrag); a window's root
        // gets a collider only from the Parts table (":BoxCollider").
        static bool TakesPointer(Type type)
        {
            if (type.Assembly == typeof(Component).Assembly || DerivesFrom(type, "NGUI_windowBase")) return false;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (string name in new[] { "OnClick", "OnPress", "OnDrag" })
                    if (t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) != null) return true;
            return false;
        }

        static bool DerivesFrom(Type t, string baseName)
        {
            for (; t != null; t = t.BaseType) if (t.Name == baseName) return true;
            return false;
        }

        // A non-abstract component class of that name in the loaded assemblies (the game's "Game" among them).
        internal static Type FindType(string name)
        {
            Type found;
            lock (types) if (types.TryGetValue(name, out found)) return found;
            List<Assembly> assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            List<AssemblyName> refs = new List<AssemblyName> { new AssemblyName("Game") };
            if (Assembly.GetEntryAssembly() != null) refs.AddRange(Assembly.GetEntryAssembly().GetReferencedAssemblies());
            foreach (AssemblyName an in refs)
            {
                try { Assembly a = Assembly.Load(an); if (!assemblies.Contains(a)) assemblies.Add(a); }
                catch (Exception) { }
            }
            string engine = typeof(Component).Assembly.GetName().Name;
            foreach (Assembly a in assemblies)
            {
                if (a.GetName().Name != engine && !Array.Exists(a.GetReferencedAssemblies(), r => r.Name == engine)) continue;
                Type[] all;
                try { all = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { all = e.Types; }
                foreach (Type t in all)
                    if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition)
                    {
                        lock (types) types[name] = t;
                        return t;
                    }
            }
            lock (types) types[name] = null;
            return null;
        }
    }
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The battle state the windows read and write: the kind of battle, its reply (jsonData), the
/// other side (cross-server opponent or fight log, defender in a player or territory fight), the
/// plants before and after it, where a lost battle sends the player back to, and the rewards.
/// The fight itself is not here.
/// </summary>
public class PVZ_battlemanager
{
    public static int battleType;
    public static bool IsBossFight = false;
    public static bool IsPVE = false;
    public static bool IsSkip = false;
    public static PVZ_battleJsonClass jsonData;
    public static Opponent csOpponent;
    public static crossServerFightLog csFightLog;
    public static List<json_battle_reward_toolinfo> csToolInfo = new List<json_battle_reward_toolinfo>();
    public static PVZ_battleDefenderInfo defenderInfo;
    public static string defenderNameInTerritory = string.Empty;
    public static string defenderGradeInTerritory = string.Empty;
    public static string defenderImageUrl = string.Empty;
    public static string defenderVipGradeInTerritory = string.Empty;
    public static long defenderVipEtimeInTerritory;
    public static List<PVZ_organisms_info> afterBattleOrgList = new List<PVZ_organisms_info>();
    public static List<levelupObj> levelUpOrgList = new List<levelupObj>();
    /// <summary>
    /// After a lost battle: which help the player chose (0 none) and the place the battle was
    /// started from.
    /// </summary>
    public static int failChoose = 0;
    public static int failFromPlace = 0;
    public static string lastCaveType = string.Empty;
    /// <summary>
    /// Where the player goes back to when the battle ends.
    /// </summary>
    public static bool backToActivityDungeons = false;

    /// <summary>
    /// The glow of the plant's quality under the model's hook (the quality's effect prefab),
    /// replacing an earlier one.
    /// </summary>
    public static void CreateQualityEffect(GameObject hook, PVZ_organisms_info org, bool inBattle)
    {
        Transform old = hook.transform.FindChild("QualityEffect");
        if (old != null)
        {
            Object.Destroy(old.gameObject);
        }
        string image = PVZ_organisms_manager.set_qualityImage(org.Get_quality_name());
        if (string.IsNullOrEmpty(image))
        {
            return;
        }
        GameObject effect = game_manager.CreateEffect("PVZ/effect/quality/" + image);
        if (effect == null)
        {
            return;
        }
        effect.name = "QualityEffect";
        effect.transform.parent = hook.transform;
        effect.transform.localPosition = Vector3.zero;
        effect.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// The battle is skipped: IsSkip is set (its caller sets it first too); no fight is played here.
    /// </summary>
    public static void skipBattle()
    {
        IsSkip = true;
    }

    /// <summary>
    /// After the coming battle the player goes back to the event dungeon it was started from.
    /// </summary>
    public static void returnToActivityDungeons()
    {
        backToActivityDungeons = true;
    }

    /// <summary>
    /// Closes the battle windows and goes back to the cross-server knockout window.
    /// </summary>
    public static void retureToCrossServerWindowFinal()
    {
        string[] battleWindows = { "PVZ_battleField", "PVZ_battleTitle", "CrossServerWindowFightOver", "CrossServerReadyAttackOver" };
        foreach (string name in battleWindows)
        {
            Transform window = NGUI_manager.UIScaleRoot.transform.FindChild(name);
            if (window != null && window.GetComponent<NGUI_windowBase>() != null)
            {
                window.GetComponent<NGUI_windowBase>().hideWindow();
            }
        }
        NGUI_manager.openWindow("CrossServerWindowFinal", null);
    }

    /// <summary>
    /// The battle stand-in (no fight is played here): the network manager hands over a
    /// "battleStart" list once it is answered. A refused reply shows its error and starts nothing.
    /// The reply becomes jsonData; the sides are the challenge's (csOpponent, set by the pre-match
    /// window) or, for a knockout replay, the fight log's (assailant, defender). The battlefield
    /// and the battle title open, and the battle ends at once: the challenge (60) in
    /// CrossServerReadyAttackOver, a replay (70) in CrossServerWindowFightOver with the winner and
    /// the loser.
    /// </summary>
    public static void battleStart(PVZ_netGroup_ctrl group)
    {
        foreach (PVZ_netNode_ctrl node in group.netNodeList)
        {
            if (node.ID != 60 && node.ID != 70)
            {
                continue;
            }
            if (!PVZ_XML_manager.ExReturnDataAndShowError(node).response)
            {
                return;
            }
            jsonData = LitJson.JsonMapper.ToObject<PVZ_battleJsonClass>(node.netNode.text);
            if (node.ID == 70)
            {
                csFightLog = LitJson.JsonMapper.ToObject<crossServerFightLog>(node.netNode.text);
                csOpponent = new Opponent();
                csOpponent.my = csFightLog.assailant;
                csOpponent.opponent = csFightLog.defender;
            }
            else
            {
                csFightLog = new crossServerFightLog();
                csFightLog.assailant = csOpponent.my;
                csFightLog.defender = csOpponent.opponent;
            }
            battleType = (int)pvz_battlefieldType.woodenFish;
            NGUI_manager.openWindow("PVZ_battleField", null);
            NGUI_manager.openWindow("PVZ_battleTitle", null).GetComponent<PVZ_windowBattleTitle>().initBattleTitle();
            if (node.ID == 60)
            {
                NGUI_manager.openWindow("CrossServerReadyAttackOver", null);
            }
            else
            {
                bool assailantWon = jsonData.is_winning == "true" || jsonData.is_winning == "True" || jsonData.is_winning == "1";
                crossServerUser winner = assailantWon ? csFightLog.assailant : csFightLog.defender;
                crossServerUser loser = assailantWon ? csFightLog.defender : csFightLog.assailant;
                NGUI_manager.openWindow("CrossServerWindowFightOver", null).GetComponent<CrossServerWindowFightOver>().InitUI(winner.nickname, loser.nickname);
            }
            return;
        }
    }
}

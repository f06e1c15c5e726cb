using LitJson;

/// <summary>
/// Maps the server's JSON replies into the reply classes with LitJson. Reply values are JSON
/// strings where the class has a string field (LitJson refuses a number for a string).
/// </summary>
public class PVZ_jsonManager
{
    /// <summary>
    /// What getValueByKey gives for a key the reply does not hold.
    /// </summary>
    public static string NOT_GET_VALUE = "NOT_GET_VALUE";

    /// <summary>
    /// The value of a key of the reply's JSON object, as text; NOT_GET_VALUE when the reply is no
    /// JSON object or has no such key.
    /// </summary>
    public static string getValueByKey(string json, string key)
    {
        JsonData data;
        try
        {
            data = JsonMapper.ToObject(json);
        }
        catch (System.Exception)
        {
            return NOT_GET_VALUE;
        }
        if (data == null || !data.IsObject || !((System.Collections.IDictionary)data).Contains(key))
        {
            return NOT_GET_VALUE;
        }
        JsonData value = data[key];
        if (value == null)
        {
            return string.Empty;
        }
        return value.IsString ? (string)value : value.ToJson();
    }

    /// <summary>
    /// The shop listing: a JSON array of {id, p_id, num, price}.
    /// </summary>
    public static PVZ_shopClass MapToBattleJsonShopClass(string json)
    {
        return JsonMapper.ToObject<PVZ_shopClass>(json);
    }

    /// <summary>
    /// A VIP reply: {append:{vip_etime}}.
    /// </summary>
    public static PVZ_VipReturnClass MapToBattleJsonVipReturnClass(string json)
    {
        return JsonMapper.ToObject<PVZ_VipReturnClass>(json);
    }

    // chat
    public static samplePlayerInfo MapToSamplePlayerInfo(string json)
    {
        return JsonMapper.ToObject<samplePlayerInfo>(json);
    }

    // social
    /// <summary>
    /// The recommended players: a JSON array of {id, nickname, face, grade, stat}.
    /// </summary>
    public static PVZ_friendClass MapToFriend(string json)
    {
        return JsonMapper.ToObject<PVZ_friendClass>(json);
    }

    /// <summary>
    /// The friend requests: a JSON array of {id, nickname, face, grade}.
    /// </summary>
    public static PVZ_getFriendClass MapToGetFriend(string json)
    {
        return JsonMapper.ToObject<PVZ_getFriendClass>(json);
    }

    // plants
    /// <summary>
    /// The blood pool's init reply (hppool.init): its values are JSON strings.
    /// </summary>
    public static BloodPoolClass GetBloodPoolClass(string json)
    {
        return JsonMapper.ToObject<BloodPoolClass>(json);
    }

    // genius
    public static TalentResetClass MapToTalentResetClass(string json)
    {
        return JsonMapper.ToObject<TalentResetClass>(json);
    }

    // dungeons
    /// <summary>
    /// The hunting grounds' cave list (reply 15): a JSON array of caves, each with the values that
    /// PVZ_Cave_info's getters give (id, userId, type, holeName, masterTime, openLevel, openMoney,
    /// playMoney), as strings.
    /// </summary>
    public static System.Collections.Generic.List<PVZ_Cave_info> MapToCaveList(string json)
    {
        System.Collections.Generic.List<PVZ_Cave_info> caves = new System.Collections.Generic.List<PVZ_Cave_info>();
        JsonData list = JsonMapper.ToObject(json);
        for (int i = 0; i < list.Count; i++)
        {
            JsonData item = list[i];
            PVZ_Cave_info cave = new PVZ_Cave_info();
            cave.setCave((int)PVZ_XML_manager.GetValue((string)item["id"]), (int)PVZ_XML_manager.GetValue((string)item["userId"]),
                (HoleType)(int)PVZ_XML_manager.GetValue((string)item["type"]), (string)item["holeName"],
                (int)PVZ_XML_manager.GetValue((string)item["masterTime"]), (int)PVZ_XML_manager.GetValue((string)item["openLevel"]),
                (int)PVZ_XML_manager.GetValue((string)item["openMoney"]), (int)PVZ_XML_manager.GetValue((string)item["playMoney"]));
            caves.Add(cave);
        }
        return caves;
    }

    public static PVZ_DungeonMapMSG GetDungeonMapMSG(string json)
    {
        return JsonMapper.ToObject<PVZ_DungeonMapMSG>(json);
    }

    public static StoneDungeonChapInfoClass MapToStoneDungeonsChapInfo(string json)
    {
        return JsonMapper.ToObject<StoneDungeonChapInfoClass>(json);
    }

    public static StoneCaveInfo MapToStoneCaveInfo(string json)
    {
        return JsonMapper.ToObject<StoneCaveInfo>(json);
    }

    public static StoneDungeonsAddCountInfo MapToStoneDungeonsAddCountInfo(string json)
    {
        return JsonMapper.ToObject<StoneDungeonsAddCountInfo>(json);
    }

    public static StoneDungeonsXingRank MapToStoneDungeonsXingRank(string json)
    {
        return JsonMapper.ToObject<StoneDungeonsXingRank>(json);
    }

    public static StoneDungeonsXingReward MapToStoneDungeonsXingReward(string json)
    {
        return JsonMapper.ToObject<StoneDungeonsXingReward>(json);
    }

    /// <summary>
    /// The reply is a JSON array of {id, num}.
    /// </summary>
    public static StoneCaveFirstThroughReward MapToStoneCaveFirstThroughReward(string json)
    {
        return JsonMapper.ToObject<StoneCaveFirstThroughReward>(json);
    }


    // activitydungeons

    // jewelmine

    // crossserver
    public static qualifying MapToQualifying(string json)
    {
        return JsonMapper.ToObject<qualifying>(json);
    }

    public static Opponent MapToOpponent(string json)
    {
        return JsonMapper.ToObject<Opponent>(json);
    }

    public static IntegralTop MapToIntegralTop(string json)
    {
        return JsonMapper.ToObject<IntegralTop>(json);
    }

    public static QualifyingReward MapToQualifyingReward(string json)
    {
        return JsonMapper.ToObject<QualifyingReward>(json);
    }

    public static QualifyingMsg MapToQualifyingMsg(string json)
    {
        return JsonMapper.ToObject<QualifyingMsg>(json);
    }

    /// <summary>
    /// The reply is a JSON array of {id, p_id, price, num}.
    /// </summary>
    public static CrossServerShopJson MapToCrossServerShopJson(string json)
    {
        return JsonMapper.ToObject<CrossServerShopJson>(json);
    }

    public static knockout MapToKnockout(string json)
    {
        return JsonMapper.ToObject<knockout>(json);
    }

    public static GroupInfoInGuess MapToGroupInfo(string json)
    {
        return JsonMapper.ToObject<GroupInfoInGuess>(json);
    }

    public static AllGuessInfo MapToAllGuessInfo(string json)
    {
        return JsonMapper.ToObject<AllGuessInfo>(json);
    }

    public static guessTopInfo MapToGuessTopInfo(string json)
    {
        return JsonMapper.ToObject<guessTopInfo>(json);
    }

    public static rewardTools MapToRewardTools(string json)
    {
        return JsonMapper.ToObject<rewardTools>(json);
    }

    public static knockoutReward MapToknockoutReward(string json)
    {
        return JsonMapper.ToObject<knockoutReward>(json);
    }


    // activities
    public static ActivityAYHDClass MapToActivityAYHDClass(string json)
    {
        return JsonMapper.ToObject<ActivityAYHDClass>(json);
    }

    public static ActivityCZLBClass MapToActivityCZLBClass(string json)
    {
        return JsonMapper.ToObject<ActivityCZLBClass>(json);
    }

    public static ActivityCZSLClass MapToActivityCZSLClass(string json)
    {
        return JsonMapper.ToObject<ActivityCZSLClass>(json);
    }

    public static ActivityLJCZClass MapToActivityLJCZClass(string json)
    {
        return JsonMapper.ToObject<ActivityLJCZClass>(json);
    }

    public static ActivityXSCZClass MapToActivityXSCZClass(string json)
    {
        return JsonMapper.ToObject<ActivityXSCZClass>(json);
    }

    public static ActivityPMHDClass MapToActivityPMHDClass(string json)
    {
        return JsonMapper.ToObject<ActivityPMHDClass>(json);
    }

    public static ActivityRewardInfo MapToActivityRewardInfo(string json)
    {
        return JsonMapper.ToObject<ActivityRewardInfo>(json);
    }

    public static WindowActivityXFJLClass MapToWindowActivityXFJLClass(string json)
    {
        return JsonMapper.ToObject<WindowActivityXFJLClass>(json);
    }

    public static PVZ_setFirstAwardClass MapToBattleJsonSetFirstAwardClass(string json)
    {
        return JsonMapper.ToObject<PVZ_setFirstAwardClass>(json);
    }

    public static PVZ_signNewClass MapToPVZ_signNewClass(string json)
    {
        return JsonMapper.ToObject<PVZ_signNewClass>(json);
    }
}

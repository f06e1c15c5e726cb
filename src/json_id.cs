/// <summary>
/// Request ids of the stone dungeons: a reply is matched on its node's id and description.
/// </summary>
public enum json_id
{
    ID_525_message = 525,
    ID_getCaveInfoMessage = 10086,
    ID_AddStoneCaveChallengeNumWithMoney = 10087,
    ID_UseStoneChallengeBook = 10088,
    ID_battleStart_message = 10089,
    ID_getRankById_message = 10090,
    ID_getRewardInfo_message = 10091,
    ID_getCaveThrougInfo = 10092
}

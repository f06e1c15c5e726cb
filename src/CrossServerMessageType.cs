/// <summary>
/// Request ids of the cross-server windows' requests; each reply comes back with its id.
/// </summary>
public enum CrossServerMessageType
{
    Qualifying = 12001,
    Attack = 12003,
    Top = 12004,
    Shop = 12005,
    Reward = 12006,
    QN = 12007,
    addCount = 12008,
    GroupInfoInGuess = 12100,
    KOReward = 12205,
    KOAward = 12206
}

/// <summary>
/// The kind of battle (PVZ_battlemanager.battleType holds it as an int).
/// </summary>
public enum pvz_battlefieldType
{
    computer = 0,
    zrace = 1,
    casterface = 2,
    crabattack = 3,
    battle_tower = 4,
    pvx_crusade = 5,
    woodenFish = 6,
    territory_fromMail = 7,
}

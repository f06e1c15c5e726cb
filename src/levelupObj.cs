/// <summary>
/// One plant's level-up after a battle (PVZ_battlemanager.levelUpOrgList); the list is only
/// cleared by the level-up window.
/// </summary>
public class levelupObj
{
}

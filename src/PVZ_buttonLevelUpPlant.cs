/// <summary>
/// One row of the level-up window: the plant at its place in the battle's list, with its name and
/// level after the battle.
/// </summary>
public class PVZ_buttonLevelUpPlant : NGUI_buttonBase
{
    public UILabel nameLabel;
    public UILabel gradeLabel;
    public int index;

    /// <summary>
    /// Shows the plant's name and level from the warehouse as it is after the battle.
    /// </summary>
    public void doLevelUp()
    {
        PVZ_organisms_info org = PVZ_battlemanager.afterBattleOrgList[index];
        nameLabel.text = org.Get_name();
        gradeLabel.text = "Lv:" + org.Get_Grade();
    }
}

/// <summary>
/// The plant choice before a fight (prefab "PVZ_plantChoose"): where the fight is (the in* flags),
/// its cave or dungeon, and the shop item the VIP page asks for. It is NGUI_manager's
/// plantChooseWindow while it is open.
/// </summary>
public class PVZ_windowPlantChoose : NGUI_windowBase
{
    public bool inCave = false;
    public bool inStoneDungeons = false;
    public bool inActivityDungeon = false;
    public bool InWorldDungeons = false;
    public bool inCrossServerApply = false;
    public bool inCrossServerQualifying = false;
    public PVZ_Cave_info caveInfo;
    public WorldDungeonsCaveClass dungeon;
    public string vip_tooID;
    /// <summary>
    /// The event dungeon and its level the coming fight is for.
    /// </summary>
    public static string CurrentAcitivityDungeonId = string.Empty;
    public static string CurrentAcitivityDungeonGateId = string.Empty;

    protected override void Awake()
    {
        base.Awake();
        NGUI_manager.plantChooseWindow = this;
    }

    /// <summary>
    /// The fight's cave (null where there is none).
    /// </summary>
    public void initUI(PVZ_Cave_info info)
    {
        caveInfo = info;
        NGUI_manager.plantChooseWindow = this;
    }
}

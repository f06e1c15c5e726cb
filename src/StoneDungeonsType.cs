/// <summary>
/// The stone dungeons' chapters; each value is the chapter id the server sends (chap_info id,
/// getCaveInfo par[]), read back with Enum.Parse.
/// </summary>
public enum StoneDungeonsType
{
    ShenMiDongXue = 1,
    GuangMingShengCheng = 2,
    HeiAnZhiTa = 3,
    JiangShiFenChang = 4,
    GuLaoShuWu = 5,
    WangLingZhaoZhe = 6,
    BingDao = 7,
    MoRiHuoShan = 8,
    TianKongZhiDao = 9
}

/// <summary>
/// Plain holder of eight public string fields, with no behaviour of its own.
/// </summary>
public class PVZ_JewelMineZombiesInfo
{
	public string bs;

	public string dt;

	public string hm;

	public string hp;

	public string id;

	public string na;

	public string pi;

	public string pt;

	public PVZ_JewelMineZombiesInfo()
	{
	}
}

/// <summary>
/// The garden the player is in: its owner's id (0 until the player goes to one: the own garden)
/// and how many of its places are open (am).
/// </summary>
public class PVZ_gardenInfo
{
    public int garden_ID;
    public int am;

    public int get_garden_ID()
    {
        return garden_ID;
    }

    public int get_am()
    {
        return am;
    }
}

/// <summary>
/// One reward item of a reply or an award list: the item's id and how many, both as the reply's
/// JSON strings.
/// </summary>
public class json_battle_reward_toolinfo
{
    public string id;
    public string amount;
}

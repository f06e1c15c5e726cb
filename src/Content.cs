/// <summary>
/// One reward item of an event reply: the item id and how many.
/// </summary>
public class Content
{
    public string id;
    public string num;
}

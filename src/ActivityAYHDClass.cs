/// <summary>
/// The AYHD event reply: its dates, status and theme type ("1" to "3").
/// </summary>
public class ActivityAYHDClass
{
    public string start;
    public string end;
    public string status;
    public string type;
}

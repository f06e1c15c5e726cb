using System.Collections.Generic;

/// <summary>
/// A cross-server player as the serverbattle replies give one: name, level, points, face, VIP
/// grade and end, id and server (server_name, or serverName in the bracket replies); the bracket's
/// win4 marks the champion, and organisms the player's team where a reply lists it.
/// </summary>
public class crossServerUser
{
    public string nickname;
    public string grade;
    public string integral;
    public string face_url;
    public string vip_grade;
    public string vip_etime;
    public string new_id;
    public string server_name;
    public string serverName;
    public string win4;
    public List<organisms> organisms;
}

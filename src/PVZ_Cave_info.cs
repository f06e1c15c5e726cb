using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A cave or dungeon level: its id, owner, kind, name, master time (seconds), opening level and
/// costs, its button on the map, its monsters (per mode) and its rewards.
/// </summary>
public class PVZ_Cave_info
{
    private int id;
    private int userId;
    private HoleType type;
    private string holeName = string.Empty;
    private int masterTime;
    private int openLevel;
    private int openMoney;
    private int playMoney;
    public GameObject button;
    public List<PVZ_organisms_info> orgList = new List<PVZ_organisms_info>();
    public List<PVZ_organisms_info> orgListEasy = new List<PVZ_organisms_info>();
    public List<PVZ_organisms_info> orgListHard = new List<PVZ_organisms_info>();
    public List<PVZ_Tool_info> award_tool = new List<PVZ_Tool_info>();
    public List<PVZ_organisms_info> award_org = new List<PVZ_organisms_info>();

    public int getId() { return id; }
    public int getUserId() { return userId; }
    public HoleType getType() { return type; }
    public string getHoleName() { return holeName; }
    public int getMasterTime() { return masterTime; }
    public int getOpenLevel() { return openLevel; }
    public int getOpenMoney() { return openMoney; }
    public int getPlayMoney() { return playMoney; }

    /// <summary>
    /// The cave as the hunting grounds' cave list gives it.
    /// </summary>
    public void setCave(int id, int userId, HoleType type, string holeName, int masterTime, int openLevel, int openMoney, int playMoney)
    {
        this.id = id;
        this.userId = userId;
        this.type = type;
        this.holeName = holeName;
        this.masterTime = masterTime;
        this.openLevel = openLevel;
        this.openMoney = openMoney;
        this.playMoney = playMoney;
    }

    /// <summary>
    /// A monster of the level (normal mode).
    /// </summary>
    public void AddOrg(PVZ_organisms_info org)
    {
        orgList.Add(org);
    }

    public void AddOrgEasy(PVZ_organisms_info org)
    {
        orgListEasy.Add(org);
    }

    /// <summary>
    /// An item the level gives.
    /// </summary>
    public void AddAwardTool(PVZ_Tool_info tool)
    {
        award_tool.Add(tool);
    }

    public void AddOrgHard(PVZ_organisms_info org)
    {
        orgListHard.Add(org);
    }
}

/*
 * Holds data classes whose public fields mirror the activity dungeon JSON replies, plus a window
 * that lays out a chapter's levels. AddLevelsItems drops invalid levels and creates one cloned
 * page per twelve levels, and AddLevelsItem fills each page's ChapterButton1 to ChapterButton12
 * through ActivityLevelItem. Clicking a filled slot opens the plant choose window with a
 * PVZ_Cave_info built from that level's monsters and reward tools. It also publishes the dungeon
 * and level ids in static fields of PVZ_windowPlantChoose. RequestInfo sends a single
 * active-module request through PVZ_networkManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityChapterTime
{
    public string et;
    public string st;
}

public class ActivityChapterInfo
{
    public string id;
    public string img_id;
    public string min_grade;
    public string name;
}

public class ActivityChpaterMonsterSkillData
{
    public string id;
    public string name;
    public string grade;
}

/// <summary>
/// All stats arrive as strings and are converted with PVZ_XML_manager when a battle is set up. pi
/// selects the base organism, and id replaces that organism's id.
/// </summary>
public class ActivityChapterMonsterData 
{
    public string id;
    public string pi;
    public string quality_name;
    public string ak;//攻击力
    public string mi;
    public string hp;
    public string gd;//级别
    public string ps;//准确率
    public string sp;//速度
    public string boss;//是否是boss，0：不是；1：是
    public string size;//boss的size
    public List<ActivityChpaterMonsterSkillData> skill;
}

/// <summary>
/// An lcc of "-1" hides the attempt counter in ActivityLevelItem. A state of "3" greys the level
/// out and disables its collider.
/// </summary>
public class ActivityChapterLevelsJsonData
{
    public string id;
    public string chapter;
    public string name;
    public string user_exp;
    public string money;
    public string img_id;
    public string boss;
    public string exptimes;
    public string rest_count_time;//剩余的重置时间
    public string lcc;//剩余挑战的次数
    public string cd_time;//挑战时间cd
    public string state;
    public List<string> reward_tools;
    public List<ActivityChapterMonsterData> monsters;
}

public class ActivityChapterLevelsJsonDatas
{
    public List<ActivityChapterLevelsJsonData> le;
}

public class ActivityGateJsonData
{
    public string cd_time;
    public string id;
    public string img_id;
    public string lcc;
    public string rest_count_time;
    public List<ActivityChapterMonsterData> monsters;
    public string name;
    public List<string> reward_tools;
}

/// <summary>
/// Reply for the timed gate window; ActivityDungeonsChooseWindow fills it with JsonMapper.
/// </summary>
public class ActivityGateJsonDatas
{
    public string st;
    public string et;
    public string helptips;
    public List<ActivityGateJsonData> le;
}

/// <summary>
/// Reply for the chapter window, parsed the same way in ActivityDungeonsChooseWindow.
/// </summary>
public class ActivityChapterJsonData
{
    public ActivityChapterTime time;
    public string count;
    public string add_max_count;
    public string helptips;
    public string buyChallagePrice;
    public List<ActivityChapterInfo> chapters;
}


public class ActivityDungeonsLevelsManager : NGUI_windowBase
{
    public  Transform LevelsItemTemplate;
    public  Transform ItemRoot;
    bool isNeedScroll=false;
    /// <summary>
    /// Destroy takes effect at the end of the frame, so childCount stays fixed during the loop and
    /// every child is visited.
    /// </summary>
    public void ClearAllChild()
    {
        if (ItemRoot != null)
        {
            for (int i = 0; i < ItemRoot.childCount; i++)
            {
                Transform child = ItemRoot.GetChild(i);
                if (child != null)
                {
                    Destroy(child.gameObject);
                }
            }
        }
    }

    int _fubenId;
    public void AddLevelsItems(ActivityChapterLevelsJsonDatas jsonData,int fubenId)
    {
        // Stored before the null check, because the click handlers read it when a level is chosen.
        _fubenId = fubenId;
        if (jsonData == null)
        {
            return;
        }
        // Walks backwards so that RemoveAt does not shift entries that have not been checked yet.
        // This edits the caller's list in place.
        for (int i = jsonData.le.Count - 1; i >= 0; i--)
        {
            ActivityChapterLevelsJsonData level = jsonData.le[i];
            if (level ==  null || string.IsNullOrEmpty(level.id))
            {
                jsonData.le.RemoveAt(i);
            }
        }
        // Twelve slots per page: 12 levels give one page, and 13 give two pages and turn scrolling
        // on. An empty list creates no page.
        int pageCount = Mathf.CeilToInt(jsonData.le.Count / 12f);
        isNeedScroll = false;
        if (pageCount > 1)
        {
            isNeedScroll = true;
        }
        for (int i = 0; i < pageCount; i++)
        {
            AddLevelsItem(i, jsonData);
        }
    }

    private void AddLevelsItem(int index, ActivityChapterLevelsJsonDatas jsonData)
    {
        if (LevelsItemTemplate != null && ItemRoot != null)
        {
            GameObject newObj = Instantiate(LevelsItemTemplate.gameObject) as GameObject;
            if (newObj != null)
            {
                newObj.name = "levels" + index;
                newObj.SetActive(true);
                // A single page cannot be dragged, so every drag component in it is disabled.
                if (!isNeedScroll)
                {
                    UIDragPanelContents[] dragarray = newObj.GetComponentsInChildren<UIDragPanelContents>();
                    foreach (UIDragPanelContents drag in dragarray)
                    {
                        if (drag != null)
                        {
                            drag.enabled = false;
                        }
                        
                    }
                   
                }
                // Scale and position are set after reparenting so they apply under ItemRoot. The
                // grid is then asked to lay the pages out again.
                newObj.transform.parent = ItemRoot;
                newObj.transform.localScale = Vector3.one;
                newObj.transform.localPosition = Vector3.zero;
                UIGrid grid = ItemRoot.GetComponent<UIGrid>();
                if (grid != null)
                {
                    grid.repositionNow = true;
                }
                // Slot i of page index takes level index*12+i. With 13 levels, page 1 fills slot 0
                // with level 12 and passes null to the other eleven slots, which SetLevelInfo
                // hides.
                for (int i = 0; i < 12; i++)
                {
                    // Declared inside the loop, so each click handler captures the level for its
                    // own slot. Only slots with a level get a handler.
                    ActivityChapterLevelsJsonData data;
                    if (jsonData.le.Count - 1 < index * 12 + i)
                    {
                        data = null;
                    }
                    else
                    {
                        data = jsonData.le[index * 12 + i];
                    }

                    Transform levelButton = newObj.transform.FindChild("ChapterButton" + (i + 1));
                    if (levelButton != null)
                    {
                        ActivityLevelItem itemScript = levelButton.GetComponent<ActivityLevelItem>();
                        if (itemScript != null)
                        {
                            itemScript.setFatherWindow(this);
                            itemScript.SetLevelInfo(data);
                            if (data != null)
                            {
                                UIEventListener.Get(itemScript.gameObject).onClick = delegate(GameObject go)
                                {
                                    // The fatherWindow casts in this handler require this window's
                                    // father to be a WindowActivityDungeonsChapter.
                                    PVZ_windowPlantChoose windowPlant = NGUI_manager.openWindow("PVZ_plantChoose", null).GetComponent<PVZ_windowPlantChoose>();
                                    // The boss flag is static on WindowActivityDungeonsChapter.
                                    // Boss levels also hand over their image id for the battle
                                    // icon.
                                    if (data.boss == "1")
                                    {
                                        WindowActivityDungeonsChapter.IsBossFight = true;
                                        (fatherWindow as WindowActivityDungeonsChapter).CurrentBossIconIdBattle = data.img_id;
                                    }
                                    else
                                    {
                                        WindowActivityDungeonsChapter.IsBossFight = false;
                                    }
                                    windowPlant.inActivityDungeon = true;
                                    PVZ_Cave_info caveInfo = new PVZ_Cave_info();
                                    if (data.monsters != null)
                                    {
                                        foreach (ActivityChapterMonsterData monsterData in data.monsters)
                                        {
                                            // Each monster starts from the organism info for pi
                                            // and then has its stats overwritten with the server's
                                            // values. hp sets both current and maximum health.
                                            PVZ_organisms_info orgInfo = PVZ_organisms_manager.getOrgInfoByID((int)PVZ_XML_manager.GetValue(monsterData.pi));
                                            orgInfo.Set_id((int)PVZ_XML_manager.GetValue(monsterData.id));
                                            orgInfo.Set_Hp(PVZ_XML_manager.GetValue_Decimal(monsterData.hp));
                                            orgInfo.Set_Hp_max(PVZ_XML_manager.GetValue_Decimal(monsterData.hp));
                                            orgInfo.Set_Attribute_name(orgInfo.Get_attribute());//reset Attribute
                                            orgInfo.Set_Grade((int)PVZ_XML_manager.GetValue(monsterData.gd));
                                            orgInfo.Set_Speed(PVZ_XML_manager.GetValue_Decimal(monsterData.sp));
                                            orgInfo.Set_Attack(PVZ_XML_manager.GetValue_Decimal(monsterData.ak));
                                            orgInfo.Set_Precision(PVZ_XML_manager.GetValue_Decimal(monsterData.ps));
                                            orgInfo.Set_quality_name(monsterData.quality_name);
                                            orgInfo.Set_Miss( PVZ_XML_manager.GetValue_Decimal(monsterData.mi));
                                            // The size of the monster flagged as boss is stored on
                                            // the chapter window; if several are flagged, the last
                                            // one wins.
                                            if (monsterData.boss == "1")
                                            {
                                                (fatherWindow as WindowActivityDungeonsChapter).CurrentBossSize = PVZ_XML_manager.GetValue(monsterData.size);
                                            }
                                            caveInfo.AddOrg(orgInfo);
                                        }
                                    }
                                    if (data.reward_tools != null)
                                    {
                                        // Reward tools arrive as id strings, and each one becomes
                                        // a tool info carrying only that id.
                                        foreach (string tool in data.reward_tools)
                                        {
                                            PVZ_Tool_info toolInfo = new PVZ_Tool_info();
                                            toolInfo.Set_id((int)PVZ_XML_manager.GetValue(tool));
                                            caveInfo.AddAwardTool(toolInfo);
                                        }
                                    }

                                    windowPlant.initUI(caveInfo);
                                    // Set after initUI. The dungeon id is the one passed to
                                    // AddLevelsItems.
                                    PVZ_windowPlantChoose.CurrentAcitivityDungeonId = _fubenId.ToString();
                                    PVZ_windowPlantChoose.CurrentAcitivityDungeonGateId = data.id;
                                };
                            }
                        }
                    }
                }
            }
        }
    }


    private void RequestChallengeGate(string id,string cid,string battleOrgs,string diff,bool isFullScreen)
    {
        // RequestInfo drops empty entries, so an empty diff sends only three par[] values.
        string[] pars = new string[] { id, cid, battleOrgs, diff };
        RequestInfo("challenge", 82, "challengeLevels", pars, isFullScreen);
    }
    
    /// <summary>
    /// Builds "...api?m=active&amp;a=&lt;requestApi&gt;", then one "&amp;par[]=" per non-empty
    /// parameter, then the session cookie. The node has no receiving window. The queue is cleared
    /// after the node is created and before it is added, so only this node is sent.
    /// </summary>
    private void RequestInfo(string requestApi, int nodeId, string nodeDescribe, string[] parameters, bool isFullScreen)
    {
        string param = string.Empty;
        if (parameters != null)
	    {
		    for (int i = 0;i < parameters.Length ;i++ )
		    {
			    if(!string.IsNullOrEmpty(parameters[i]))
			    {
				    param += "&par[]=";
				    param += parameters[i];
			    }
		    }
	    }
        string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=active&a="+requestApi + param + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
        PVZ_netNode_ctrl node = PVZ_networkManager.createNetNode(null, nodeDescribe, nodeId, url);
        PVZ_networkManager.setFullScreentLoading(isFullScreen);
        PVZ_networkManager.CleanNetNodeList();
        PVZ_networkManager.addNetNodeToList(node);
        PVZ_networkManager.beginNetNodeList();
    }
}

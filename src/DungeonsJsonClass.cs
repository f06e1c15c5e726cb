/*
 * Data classes that LitJson's JsonMapper fills from server replies. They cover the stone cave
 * chapters, caves, star rewards and ranks, the stone dungeon rankings, the world dungeon map, shop
 * and activity rewards, and activity dungeon monsters. Each field is a public string, list or
 * nested object, so numbers and flags arrive as text and the code that reads them must convert
 * them. JsonMapper matches fields to JSON keys by exact name, so renaming a field stops it from
 * receiving its value. Several rank and reward types derive from a list of their own type.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using DungeonsTools;
using Task.Config;

public class DungeonsJsonClass
{
}

//藏宝洞
public class StoneDungeonChapInfoClass
{
	public string buy_max_count;             //可购买的最大次数
	public string cha_count;                 //剩余挑战次数
	/// <summary>
	/// Each entry describes one chapter and carries its own activation flag, unlock conditions and
	/// star counts.
	/// </summary>
	public List<StoneDungeonChapInfoItem> chap_info; //具体的章节信息
	public string next_time;                 //下次恢复时间
}
public class StoneDungeonChapInfoItem
{
	public string actived;                   //是否激活
	public string desc;
	public string id;
	public string name;
	public List<string> condition;                  //解锁需要的主角属性
	public List<string> stone;                      //活动时间
	public string star;
	public string total_star;
}

/// <summary>
/// Reply for one chapter: its star totals, remaining tries and one entry per cave.
/// </summary>
public class StoneCaveInfo                                   //进入章节
{
	public string has_star;                                  //当前获得星星数目
	public string tol_star;                                  //总星星
	public string cha_count;                                 //剩余挑战次数
	public List<StoneCaveInfoItem> caves;
}
/// <summary>
/// One cave, with monsters grouped by star tier and rewards split into guaranteed, chance and clear
/// lists.
/// </summary>
public class StoneCaveInfoItem
{
	public string id;
	public string name;
	public string img_id;
	public string actived;
	public string star;
	public string pre_star;
	public string open_cave_grid;                            // 开启所需的背包格子数
	public string boss;
	public string through_reward;
	
	public StoneCaveMonsters monsters;
	public StoneCaveRewards reward;
	
}

/// <summary>
/// One monster list per star tier, under the keys star_1 to star_3.
/// </summary>
public class StoneCaveMonsters
{
	public List<StoneCaveMonster> star_1;
	public List<StoneCaveMonster> star_2;
	public List<StoneCaveMonster> star_3;
}
/// <summary>
/// One monster's stats, all as strings, with its own reward, skill and talent lists nested in the
/// same shapes used for caves.
/// </summary>
public class StoneCaveMonster
{
	public string id;
	public string pi;                        //品阶id
	public string ak;                        //攻击
	public string mi;                        //闪避
	public string hp;                        //生命
	public string gd;                        //等级 
	public string ps;                        //暴击
	public string sp;                        //攻速
	public string boss;                      //是boss怪
	public string size;                      //体型
	public string quality_name;              //品阶名称
	public StoneCaveRewards reward;
	public List<StoneCaveSkill> skill;
	public List<string> talent;
}
public class StoneCaveSkill
{
	public string id;
	public string name;
	public string grade;
}

/// <summary>
/// The same three lists serve both a whole cave and a single monster.
/// </summary>
public class StoneCaveRewards
{
	public List<StoneCaveReward> must;        //必得奖励
	public List<StoneCaveReward> poss;        //随机得到的概率
	public List<StoneCaveReward> through;     //通关奖励
}

/// <summary>
/// Deriving from a list of its own type lets one class hold a single id/num pair in its fields or
/// several pairs as list items.
/// </summary>
public class StoneCaveFirstThroughReward : List<StoneCaveFirstThroughReward>
{
	public string id;
	public string num;
}

public class StoneCaveReward
{
	public string id;
	public string num;                      //抛硬币得到的数量
}

/// <summary>
/// Star reward state for one chapter, with info entries that each carry an is_rewarded flag and a
/// tool list.
/// </summary>
public class StoneDungeonsXingReward
{
	public string all_rewarded;
	public string chap_id;
	public string has_reward;
	public string next_star;
	public string star;
	public string star_can;
	public string star_tol;
	
	public List<StoneDungeonsXingRewardInfo>  info;
}

public class StoneDungeonsXingRewardInfo
{
	/// <summary>
	/// JsonMapper fills this field only from a key spelled exactly cuurent.
	/// </summary>
	public string cuurent;
	public string is_rewarded;
	public List<StoneCaveReward> tools;
}
/// <summary>
/// Star ranking for one chapter, with one ranks entry per listed player.
/// </summary>
public class StoneDungeonsXingRank
{
	public string chap_id;
	public string has_star;
	public string tol_star;
	public List<StoneDungeonsXingRankItem> ranks;
	
}

public class StoneDungeonsXingRankItem
{
	public string nickname;
	public string face;
	public string order;
	public string star;
	public string vip_grade;
	public string vip_etime;
}

/// <summary>
/// Pairs a battle log, parsed into PVZ_battleJsonClass, with through_name.
/// </summary>
public class StoneDungeonsCaveFightLog
{
	public   PVZ_battleJsonClass fightLog;
	public string  through_name;
}

/// <summary>
/// Reply about buying extra challenge tries: counts and money amounts, all as strings.
/// </summary>
public class StoneDungeonsAddCountInfo
{
	public string cha_count;
	public string money;
	public  string can_buy_count;
	public string buy_count;
	public string cus_money;
}

//点睛石副本排行
public class DungeonRankFinishClass:List<DungeonRankFinishClass>
{
	/// <summary>
	/// Uses the same self-list shape as StoneCaveFirstThroughReward: the fields hold one ranked
	/// player and list items hold more.
	/// </summary>
	public string face;
	public string integral;
	public string nickname;
	public string order;
	public string vip_etime;
	public string vip_grade;
}

//点睛石竞技点的排行
public class DungeonRankMedalClass:List<DungeonRankMedalClass>
{
	/// <summary>
	/// This ranking lists an amount instead of an integral, with the same player fields.
	/// </summary>
	public string amount;
	public string face;
	public string nickname;
	public string order;
	public string vip_etime;
	public string vip_grade;
}

//点睛石首通排行
public class DungeonRankFirstClass:List<DungeonRankFirstClass>
{
	/// <summary>
	/// cave and top are self-list types too, so each can hold one entry or several.
	/// </summary>
	public DungeonRankCaveClass cave;
	public DungeonRankTopClass top;	
}
public class DungeonRankCaveClass:List<DungeonRankCaveClass>
{
	public string id;
	public string name;
	public string order;
}
public class DungeonRankTopClass:List<DungeonRankTopClass>
{
	public string face;
	public string order;
	public string nickname;
	public string vip_etime;
	public string vip_grade;
	public string pass;
}

//世界副本
public class PVZ_DungeonMapMSG
{
	public string _lcc;						//剩余挑战次数
	public string _integral;				//副本积分点
	public string _ycc;						//已经挑战次数
	/// <summary>
	/// The leading underscores are part of the JSON keys, so they must stay for these fields to be
	/// filled.
	/// </summary>
	public List<WorldDungeonsCaveClass>  _caves;
	public List<string> _open_scenes;		//系列开放
	public string _last_challenge_cave;		//系列首通奖励
	public string _reward;					//系列奖励
	
}

public class WorldDungeonsCaveClass
{
	/// <summary>
	/// Every cave value, including counts, grades and money, arrives as a string.
	/// </summary>
	public string status;
	public string lcc;
	public string cave_id;
	public string parent;
	public string child;
	public string name;
	public string min_grade;
	public string open_tools;
	public string challenge_count;
	public string boss;
	public string money;
	public string open_cave_grid;
	public string point;
	public string reward;
	public string t;
	public string vid;
}


public class PVZ_dungeon_Util
{
}

//先知岛商店页面奖励
public class DungeonAwardInfoClass
{
	public DungeonAwardCurrent current;
	public string integral;
	public DungeonAwardMedal medal;
	public DungeonAwardRule rule;
}
public class DungeonAwardCurrent
{
	public string integral;
	public string medal;
}
public class DungeonAwardMedal
{
	public string amount;
	public string tool_id;
}
public class DungeonAwardRule
{
	/// <summary>
	/// Both rule sets use DungeonAwardRuleDetail, a self-list type, so each can hold several rule
	/// rows.
	/// </summary>
	public DungeonAwardRuleDetail integral;
	public DungeonAwardRuleDetail medal;
}
public class DungeonAwardRuleDetail:List<DungeonAwardRuleDetail>
{
	public string current;
	public string tools;
	public string type;
}
//活动中心奖励
public class DungeonAwardClass
{
	public string next;
	public string reward_type;
	/// <summary>
	/// A self-list type, so tools holds one or more amount/tool_id pairs.
	/// </summary>
	public DungeonAwardContent tools;
}
public class DungeonAwardContent:List<DungeonAwardContent>
{
	public string amount;
	public string tool_id;
}

//活动副本相关信息
public class Fuben_Info
{
	/// <summary>
	/// The leading underscores here are part of the JSON keys.
	/// </summary>
	public List<Zomb_fuben> _monsters;
	public List<Tool_fuben> _award;
}
public class Zomb_fuben
{
	public string id;
	public string grade; 
	public string quality_id; 
	public string hp;                        //生命
	public string attack;                        //攻击力
	public string miss;                        //闪避
	public string precision;                        //暴击
	public string speed;                        //速度
	public string boss;  
	public List<skill_fuben> skills;
}

public class skill_fuben
{
	public string id;
	public string grade;
}

/// <summary>
/// _value keeps its underscore because JsonMapper matches the key by name.
/// </summary>
public class Tool_fuben{
	public string type;
	public string _value;
}

//系列副本相关信息 测试用例
public class FubenChoose_Info
{
	public Fuben_State fuben_state;
	
}

public class Fuben_State
{
	/// <summary>
	/// is_open and _lcc are text, so a check on them needs a string compare or a conversion.
	/// </summary>
	public string is_open;
	public string _lcc;
}

using System.Collections.Generic;

/// <summary>
/// A plant as the talent replies give it (upgrade and reset): its attributes under short keys, its
/// fighting power and the power just gained, its soul level, the talent and soul bonuses and the
/// level of each talent. Values are JSON strings.
/// </summary>
public class TalentOrgClass
{
	public string id;		//植物ID
	public string pid;		//排序ID
	public string at;		//攻击
	public string mi;		//闪避
	public string sp;		//速度
	public string hp;		//血量
	public string hm;		//最大血量
	public string gr;		//等级
	public string ex;		//经验
	public string ema;		//经验上限
	public string emi;		//经验下限
	public string im;		//成长
	public string pr;		//命中
	public string qu;		//品质名
	public string gi;		//花园ID
	public string ss;		//速度加成
	public string sh;		//血量加成
	public string sa;		//攻击加成
	public string spr;		//命中加成
	public string sm;		//闪避加成
	public string fight;	//战斗力
	public string fight_add;	//增加的战斗力
	public string soul;		//花灵等级
	public AddClass tal_add;	//天赋加成
	public AddClass soul_add;	//花灵加成
	public List<SoulTalentCtr.Tal> tals;	//天赋等级

	public class AddClass
	{
		public string hp;
		public string miss;
		public string attack;
		public string precision;
		public string speed;
	}
}

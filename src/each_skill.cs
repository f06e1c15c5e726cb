/*
 * Holds one skill's settings as public string fields, with no parsing or behaviour.
 * Numeric-looking values such as grades, probabilities and the min and max values stay as text for
 * the code that reads them.
 */
using UnityEngine;

/// <summary>
/// 技能类
/// </summary>
public class each_skill {

	public string id;
	public string name;		// 名字
	public string type;
	public string touch_off;
	public string group;
	public string grade;
	public string next_grade_id;
	public string learn_grade;
	public string learn_tool;
	public string learn_probability;
	public string probability;
	public string attr;
	public string use_attr;
	public string use_min_value;
	public string use_max_value;
	public string other_min_value;
	public string other_max_value;
	public string describe;
	public string value_type;
	public string organism_attr;

}

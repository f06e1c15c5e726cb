/*
 * Holds an org object and a list of tool id and amount strings.
 */
using LitJson;
using System.Collections.Generic;

public class TalentResetClass {
	public TalentOrgClass org;//植物属性
	public List<ToolClass> tools;
	
	public class ToolClass{
		public string tool_id;		//道具ID
		public string amount;		//道具数量
	}
}

/*
 * Maps a JSON string onto these classes with LitJson, which matches JSON keys to public field
 * names; leaf values are kept as strings.
 */
using LitJson;

public class PlantTalentJsonData {

	public talent_class talent;
	public soul_class soul;
	public TalentOrgClass org;
	
	/*
	 * 将Json字符转化为类实体
	 */
	public static PlantTalentJsonData PlantTalentJsonMapper(string jsonString){
		return JsonMapper.ToObject<PlantTalentJsonData>(jsonString);
	}
}

public class talent_class{
	public string updated;
	public string talent;
}

public class soul_class{
	public string updated;
	public string soul;
}

/*
 * Builds and places the tooltip for one plant talent property. initPanel records the property
 * type, parents the tooltip under the clicked icon, sets its start position and fills the name,
 * description and content labels from the current and next level data. begin relies on those
 * stored values. It moves the tooltip to the start position, then either clamps its world position
 * into a fixed box or, for three property types, sets a fixed offset beside the icon.
 * getPropAddNum supplies the bonus line that initPanel adds for each level.
 */
using UnityEngine;

public class PVZ_windowPlantGeniusPropToolTip : NGUI_windowBase
{
    public UILabel LabelName;
    public UILabel desLabel;
    public UILabel labelCurContent, labelNextContent, labelNeedContent, LableContent;
    private Vector3 beginPos;
    private PlantGeniusProperties.PropType mPropType;

	protected override void begin()
	{
		base.begin();
		// Starting from the local start point bases the clamp below on the icon's own position. A
		// tooltip over an icon at world x 1.5 ends at x 1.
		transform.localPosition = beginPos;
		pvz_monobase.print("tooltip pos:" + transform.position);
		if(mPropType!=PlantGeniusProperties.PropType.DuWu &&
			mPropType!=PlantGeniusProperties.PropType.PoJi &&
			mPropType!=PlantGeniusProperties.PropType.JingHua)
		{ 
			transform.position=new Vector3(Mathf.Clamp(transform.position.x,-1.3f,1f),
			                               Mathf.Clamp(transform.position.y,-0.4f,0.3f),transform.position.z);
		}
		else
		{
			transform.localPosition = new Vector3(140,0,transform.localPosition.z);
		}
	}

    /// <summary>
    /// Formats the bonus line for one level. A zero or negative num, or a type with no case here
    /// such as PoJi, gives an empty string.
    /// </summary>
    private string getPropAddNum(int num)
    {
		string mStr = string.Empty;
        if (num > 0)
        {
			switch (mPropType)
			{
			case PlantGeniusProperties.PropType.HP:
				mStr+=(PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius35",num.ToString())+"\n\n");
				break;
			case PlantGeniusProperties.PropType.QiangZhuang:
				mStr+=(PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius36",num.ToString())+"\n\n");
				break;
			case PlantGeniusProperties.PropType.JiZhong:
				mStr+=(PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius37",num.ToString())+"\n\n");
				break;
			case PlantGeniusProperties.PropType.HuanYin:
				mStr+=(PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius38",num.ToString())+"\n\n");
				break;
			case PlantGeniusProperties.PropType.JiFeng:
				mStr+=(PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius39",num.ToString())+"\n\n");
				break;
			case PlantGeniusProperties.PropType.JingHua:
				// The raw number is read as parts of 10000 and shown as a percent: 250 / 10000f *
				// 100 gives 2.5.
				mStr+=(PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius40",((num / 10000f)*100).ToString())+"\n\n");
				break;
			case PlantGeniusProperties.PropType.DuWu:
				mStr+=(PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius40.5",((num/10000f)*100)+"")+"\n\n");
				break;
			}
        }
        return mStr;
    }

    public void initPanel(GameObject picObj,PlantGeniusProperties.PropType type, PlantGeniusXmlData.Talent  talent, PlantGeniusXmlData.Level curLevel, PlantGeniusXmlData.Level nextLevel)
    {
		mPropType = type;
        transform.parent = picObj.transform;
        beginPos = new Vector3(0, 0, -20);
        // With a null talent only the parent, start position and type change, and every label
        // keeps its text.
        if (talent != null)
        {
            LabelName.text = talent.name;
			string mStr=string.Empty;
            if (curLevel != null)
            {
                desLabel.text = curLevel.describe+"\n";
            }
            else if (nextLevel!= null)
            {
                desLabel.text = nextLevel.describe+"\n";
            }

            if (curLevel != null)
            {
				mStr+=(PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius20")+curLevel.grade + "\n");
                // int.Parse throws on a chance that is not a whole number. The chance line is left
                // out at exactly 100 and for DuWu.
                if (int.Parse(curLevel.possi) != 100 && type!=PlantGeniusProperties.PropType.DuWu)
                {
					mStr+=(PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius22")+curLevel.possi + "%\n\n");
                }
				mStr+=(getPropAddNum(int.Parse(curLevel.num)));

            }
			mStr+=("\n");
            if (nextLevel != null)
            {
                // The NGUI colour tag opened here is closed by "[-]" after the next-level bonus.
                mStr+=("[2391DE]" + PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius21") + nextLevel.grade + "\n");
                if (int.Parse(nextLevel.possi) != 100 && type!=PlantGeniusProperties.PropType.DuWu)
                {
                    mStr += (PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius22") + nextLevel.possi + "%\n\n");
                }
                mStr += (getPropAddNum(int.Parse(nextLevel.num))) + "[-]";

				int curUserLv=game_manager.Player.grade;
                mStr += ("[FFFFFF]" + PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius24") + nextLevel.user_grade);
				if(curUserLv<int.Parse(nextLevel.user_grade))
				{
					mStr+=PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius27")+"\n";
				}
				else
					mStr+=("\n");

				// Only the single tool under nextLevel.tools is checked. Its id gives the name
				// from the tool catalogue and the owned amount from the warehouse, and a missing
				// warehouse entry counts as owning none.
				PlantGeniusXmlData.Toolss needTool=nextLevel.tools.tool;
				PVZ_Tool_info needToolInfo=PVZ_Tool_manager.getToolInfoByID(int.Parse( needTool.id));
				PVZ_Tool_info hasToolInfo=pvz_wareHouseManager.getToolByIDfromToolWareHouseList(int.Parse( needTool.id));
				if(needToolInfo!=null)
				{
					mStr += (PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius26")+needToolInfo.Get_name());
					if(hasToolInfo==null|| hasToolInfo.Get_amount()< int.Parse(needTool.num))
						mStr+=PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius27")+"\n";
					else
						mStr+=("\n");
				}
				else
					pvz_monobase.print("ERROR!!!");
            }
			LableContent.text=mStr;
        }

    }

	
}

/*
 * Tip window for one zombie, placed beside its picture. initPanel reparents the window under the
 * picture's parent, stores a position 100 above the picture and 200 less in z, and sets the title
 * to the zombie name. begin copies the stored position into the local position, so if begin runs
 * before initPanel it applies the zero vector.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVZ_JewelMineZombieTipsWindow : NGUI_windowBase 
{
    public UILabel TitleNameLabel;
    public List<Transform> LostItemTransform;
    public List<Transform> MayLostItemTransform;

    private Vector3 beginPos;

	public PVZ_JewelMineZombieTipsWindow()
	{
	}

    protected override void begin()
    {
        base.begin();
        this.transform.localPosition = beginPos;
    }

    public void initPanel(GameObject picObj, string zombieName, List<PVZ_JewelMineRewardInfo> zombiesRewardInfo, List<PVZ_JewelMineRewardInfo> zombiesMayRewardInfo)
    {
        this.transform.parent = picObj.transform.parent;
        beginPos = picObj.transform.localPosition + new Vector3(0, 100f, -200f);
        if (TitleNameLabel != null)
        {
            TitleNameLabel.text = zombieName;
        }
    }

    /// <summary>
    /// Fills one item row: the icon is loaded by tool id, the name label gets the tool description,
    /// and the count label reads x followed by the number, so 3 shows as x3.
    /// </summary>
    private void SetLostItemInfor(Transform itemRoot, PVZ_Tool_info toolInfor, int number)
    {
        if (itemRoot != null)
        {
            UITexture tex = itemRoot.GetComponentInChildren<UITexture>();
            if (tex != null)
            {
                // Copying the material first means only this texture's icon changes, not every
                // widget sharing the original material.
                tex.material = new Material(tex.material);
                tex.material.mainTexture = Resources.Load("PVZ/texture/tool_ico/" + toolInfor.Get_id()) as Texture;
            }

            Transform itemName = itemRoot.Find("ItemName");
            if(itemName != null)
            {
                itemName.GetComponent<UILabel>().text = toolInfor.Get_describe();
            }

            Transform itemCount = itemRoot.Find("count");
            if (itemCount != null)
            {
                itemCount.GetComponent<UILabel>().text = "x" + number.ToString();
            }
        }
    }
}

/*
 * Fills a fixed set of prebuilt reward rows from a pass-gate reward list. Each reward takes the
 * next row in order, and the rows after the last reward are hidden. initPanel does nothing when
 * there are no rows. It reparents the window and resizes the background only when the list has
 * entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVZ_jewelMinePassGateRewardTipsWindow : NGUI_windowBase
{
    public List<Transform> RewardItemTransform;
    public UISlicedSprite BackGroundTex;

    public PVZ_jewelMinePassGateRewardTipsWindow()
    {

    }

    public void initPanel(Transform parent, List<PVZ_JewelMineRewardInfo> passGateRewardInfo)
    {
        if (RewardItemTransform.Count > 0)
        {
            // A null or empty list hides every row and leaves the window's parent and position
            // unchanged.
            if (passGateRewardInfo == null || passGateRewardInfo.Count == 0)
            {
                DisableLeftLabel(0);
                return;
            }

            this.transform.parent = parent;
            this.transform.localPosition = this.beginPosition;

            if (BackGroundTex != null)
            {
                // The background height grows by 49 per reward on a base of 85; for example, three
                // rewards give 85 + 3 * 49 = 232.
                BackGroundTex.transform.localScale = new Vector3(BackGroundTex.transform.localScale.x, 85 + passGateRewardInfo.Count * 49, BackGroundTex.transform.localScale.z);
            }

            int i = 0;
            // Rows are indexed by reward position, so each reward needs its own row in
            // RewardItemTransform.
            for (i = 0;i < passGateRewardInfo.Count;i++)
            {
                SetLostItemInfor(RewardItemTransform[i], PVZ_Tool_manager.getToolInfoByID(System.Convert.ToInt32(passGateRewardInfo[i].id)), System.Convert.ToInt32(passGateRewardInfo[i].amount));
            }
            // After the loop i equals the reward count, so only the rows after the last filled one
            // are hidden.
            DisableLeftLabel(i);
        }
    }

    private void DisableLeftLabel(int startId)
    {
        for (int i = startId; i < RewardItemTransform.Count; i++)
        {
            RewardItemTransform[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reactivates the row, since an earlier call may have hidden it. It then sets the icon from
    /// the tool's image id, the tool name, and the count as x followed by the number.
    /// </summary>
    private void SetLostItemInfor(Transform itemRoot, PVZ_Tool_info toolInfor, int number)
    {
        if (itemRoot != null)
        {
            itemRoot.gameObject.SetActive(true);
            UITexture tex = itemRoot.GetComponentInChildren<UITexture>();
            if (tex != null)
            {
                // The material is copied so that swapping this icon does not change other widgets
                // sharing the original material.
                tex.material = new Material(tex.material);
                tex.material.mainTexture = Resources.Load("PVZ/texture/tool_ico/" + toolInfor.Get_img_id()) as Texture;
            }

            Transform itemName = itemRoot.Find("ItemName");
            if (itemName != null)
            {
                itemName.GetComponent<UILabel>().text = toolInfor.Get_name();
            }

            Transform itemCount = itemRoot.Find("count");
            if (itemCount != null)
            {
                itemCount.GetComponent<UILabel>().text = "x" + number.ToString();
            }
        }
    }
}

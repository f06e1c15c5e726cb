/*
 * Shows and credits the reward for clearing a gate. SetAwardInfo stores the list, draws the gate
 * number at 0.4 scale and sizes the reward content. It then adds each reward's amount of its tool
 * id to the warehouse. With a null or empty list it only stores the list, and begin sets the drag
 * panel's alpha to 0.
 */
using UnityEngine;
using System.Collections.Generic;
using SmoothMoves;

public class PVZ_JewelPassGateWindow : NGUI_windowBase
{
    public UIPanel DragPanel;
    public GameObject OneNumberRoot;
    public GameObject TwoNumberRoot;
    public UIButton CloseButton;
    public List<PVZ_JewelMineRewardInfo> awardList_tool;

    public JewelMinePassGateRewardContent AwardContent;
	public PVZ_JewelPassGateWindow()
	{
	}

    protected override void begin()
    {
        base.begin();

        if (awardList_tool == null || awardList_tool.Count == 0)
        {
            DragPanel.alpha = 0;
        }
        else
        {
            DragPanel.alpha = 1;
        }
    }

    public void SetAwardInfo(int gateLevel, List<PVZ_JewelMineRewardInfo> awardList)
    {
        awardList_tool = awardList;

        if (awardList_tool == null || awardList_tool.Count == 0)
        {
            return;
        }

        PVZ_jewelMineTitle.SetGateNumber(OneNumberRoot, TwoNumberRoot, gateLevel, 0.4f, true, true);

        if (AwardContent != null)
        {
            AwardContent.init(awardList_tool.Count);
        }
        foreach (PVZ_JewelMineRewardInfo reward in awardList_tool)
        {
            // Convert.ToInt32 throws on a non-numeric string, and any rewards earlier in the list
            // have already been added by then.
            pvz_wareHouseManager.addTool(System.Convert.ToInt32(reward.id), System.Convert.ToInt32(reward.amount));
        }
    }
}

using System.Collections.Generic;

/// <summary>
/// One reward tier of the invite window: the number of invited players it needs, whether its
/// reward can be claimed (1) or is claimed (2), and the tools it gives.
/// </summary>
public class PVZ_inviteClass
{
	public int num;
	public int IsReceiveReward;
	public List<json_battle_reward_toolinfo> tools;
}

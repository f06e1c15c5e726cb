/*
 * Holds JSON text fields set in the Unity Inspector and publishes the instance through the static
 * Ol when Start runs. If more than one instance runs Start, the last one overwrites Ol.
 */
using UnityEngine;

public class TestJson : MonoBehaviour
{
	public string ruleDescriptionDesc;

	public string qualifyingDesc;
	public string getOpponentDesc;
	public string challengeDesc;
	public string getIntegralTopDesc;
	public string QualifyingRewardDesc;
	public string getCrossServerShopDesc;
	public string knockoutJson;

	public string GroupInfoInGuessJson;
	public string AllGuess;
	public string GuessTop;
	public string knockoutReward;

	public static TestJson Ol;
	void Start()
	{
		Ol = this;
	}
}

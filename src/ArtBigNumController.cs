using UnityEngine;

/// <summary>
/// A number drawn in big art digits (the talent window's fighting power). The digits stand in a
/// label.
/// </summary>
public class ArtBigNumController : MonoBehaviour
{
	public UILabel numLabel;

	public void InitUI(string num)
	{
		numLabel.text = num;
	}
}

using UnityEngine;

/// <summary>
/// Shows a number row on its label: one value, a value out of a total (two slots), or an old
/// value, a new value and an added amount (three slots; an empty slot is left out).
/// </summary>
public class BigNumController : MonoBehaviour
{
    public UILabel numLabel;

    public void InitLabel()
    {
        numLabel.text = "";
    }

    public void InitUI(string num)
    {
        numLabel.text = num;
    }

    /// <summary>
    /// { "250", "1000" } shows "250/1000"; { "100", "120", "" } shows "100 > 120"; { "100", "100",
    /// "20" } shows "100 > 100 +20".
    /// </summary>
    public void InitUI(string[] nums)
    {
        string text = nums.Length > 0 ? nums[0] : "";
        if (nums.Length == 2)
        {
            text += "/" + nums[1];
        }
        else if (nums.Length > 2)
        {
            if (!string.IsNullOrEmpty(nums[1]))
            {
                text += " > " + nums[1];
            }
            if (!string.IsNullOrEmpty(nums[2]))
            {
                text += " +" + nums[2];
            }
        }
        numLabel.text = text;
    }
}

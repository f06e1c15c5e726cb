using UnityEngine;

/// <summary>
/// A floating number (a hit or a gain): ShowNum shows the text, which rises for duration seconds
/// and then goes away with its object.
/// </summary>
public class PVZ_hitTextCtrl : MonoBehaviour
{
	public UILabel label;
	public float duration = 1f;
	/// <summary>
	/// Units the text rises per second.
	/// </summary>
	public float speed = 60f;
	private bool showing = false;

	/// <summary>
	/// style 1 is a gain (green); any other style is a hit (red).
	/// </summary>
	public void ShowNum(string text, int style)
	{
		label.text = text;
		label.color = style == 1 ? Color.green : Color.red;
		showing = true;
		Destroy(gameObject, duration);
	}

	void Update()
	{
		if (showing)
		{
			transform.localPosition += new Vector3(0f, speed * Time.deltaTime, 0f);
		}
	}
}

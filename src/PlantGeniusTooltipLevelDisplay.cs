/*
 * Shows the plant's soul level in the talent tooltip: level 0 shows the inactive root with a
 * localized text, and any other level shows the active root labelled X plus the level, e.g. X3.
 */
using UnityEngine;

public class PlantGeniusTooltipLevelDisplay : MonoBehaviour {

	public GameObject disActiveRoot;
	public UILabel disLable;

	public GameObject activeRoot;
	public UILabel levelLabel;

	public UILabel[] labels;
	
	public void SetLevel()
	{
		int soulLevel = int.Parse(PVZ_window_plantGenius.instance.data.plantInfo.soulTalent.soul);

		if(soulLevel == 0)
		{
			disActiveRoot.SetActive(true);
			activeRoot.SetActive(false);

			disLable.text = PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius33");
		}
		else
		{
			disActiveRoot.SetActive(false);
			activeRoot.SetActive(true);

			levelLabel.text = "X" + soulLevel.ToString();
		}

		CheckIsTopSoulLevel(soulLevel);
	}

	private void CheckIsTopSoulLevel(int level)
	{
		if(labels == null)
		{
			return;
		}

		// At soul level 10 every extra label is hidden; below it they are all shown.
		if(level == 10)
		{
			for(int i=0; i<labels.Length; ++i)
			{
				labels[i].gameObject.SetActive(false);
			}
		}
		else
		{
			for(int i=0; i<labels.Length; ++i)
			{
				labels[i].gameObject.SetActive(true);
			}
		}
	}
}

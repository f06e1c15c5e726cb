/*
 * Shows the popup after a soul level-up, listing seven bonuses as old and new values. initPanel
 * rejects a level of "0" by reporting an error and hiding. Otherwise it converts the level, has
 * ReadData fill the old and new fields from the XML soul list, then writes the stat lines, the
 * plant icon and two descriptions. begin lets game_manager decide between the OK and share
 * buttons.
 */
using UnityEngine;
using vp_dll_namespace;

public class PVZ_windowSoulUpdate : NGUI_windowBase
{
	public UILabel mainText;
	public UILabel description1;
	public UILabel description2;
	public UITexture orgPic;
	public Transform buttonok;
	public Transform buttonshare;
	string hp, attack, precision, miss, speed, extradamage, reducedamage;
	string hp_new, attack_new, precision_new, miss_new, speed_new, extradamage_new, reducedamage_new;
	int orgSoulUpgradeLv;
	Material orgPicMaterial;

	protected override void begin()
	{
		base.begin();
		game_manager.CheckShowShareButton(buttonok,buttonshare);
	}

	public void initPanel(PlantGeniusXmlData.Root talentXml, string _orgSoulUpgradeLv)
	{
		if (_orgSoulUpgradeLv == "0")
		{
			game_manager.GiveError();
			hideWindow();
			return;
		}
		// The level string is converted to a number and truncated to int for use as a list
		// position.
		orgSoulUpgradeLv = (int)PVZ_XML_manager.GetValue(_orgSoulUpgradeLv);
		ReadData(talentXml);
		
		mainText.text = string.Empty;
		// Each line passes the old value, then the new one; the three remaining format arguments
		// are empty.
		mainText.text += PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius41", hp, hp_new, "", "", "") + '\n';
		mainText.text += PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius42", attack, attack_new, "", "", "") + '\n';
		mainText.text += PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius43", precision, precision_new, "", "", "") + '\n';
		mainText.text += PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius44", miss, miss_new, "", "", "") + '\n';
		mainText.text += PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius45", speed, speed_new, "", "", "") + '\n';
		mainText.text += PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius46", extradamage, extradamage_new, "", "", "") + '\n';
		mainText.text += PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius47", reducedamage, reducedamage_new, "", "", "");

		// The material is copied once and reused when the popup opens again, so that changing its
		// texture does not alter the shared material other widgets use.
		if (orgPicMaterial == null)
			orgPic.material = orgPicMaterial = new Material(orgPic.material);
		// The icon is loaded from Resources by the plant's image id. An asset that is not a
		// Texture2D leaves a null texture.
		orgPic.material.mainTexture = Resources.Load("PVZ/texture/org_ico/" + PVZ_window_plantGenius.instance.data.plantInfo.Get_img_id()) as Texture2D;
		
		description1.text = PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius48", PVZ_window_plantGenius.instance.data.plantInfo.Get_name(), "", "", "", "");
		description2.text = PVZ_XML_manager.getLanguageByName("@PVZ_window_plantGenius49", _orgSoulUpgradeLv, "", "", "", "");
	}
	
	void ReadData(PlantGeniusXmlData.Root talentXml)
	{
		// Soul entries are taken by list position, not by id: level 3 reads new values from
		// soul[2] and old ones from soul[1]. Each prop index from 0 to 6 is tied to one stat, so
		// every soul entry must list its props in that order.
		hp_new = talentXml.souls.soul[orgSoulUpgradeLv - 1].add_prop.prop[0].value;
		attack_new = talentXml.souls.soul[orgSoulUpgradeLv - 1].add_prop.prop[1].value;
		precision_new = talentXml.souls.soul[orgSoulUpgradeLv - 1].add_prop.prop[2].value;
		miss_new = talentXml.souls.soul[orgSoulUpgradeLv - 1].add_prop.prop[3].value;
		speed_new = talentXml.souls.soul[orgSoulUpgradeLv - 1].add_prop.prop[4].value;
		extradamage_new = talentXml.souls.soul[orgSoulUpgradeLv - 1].add_prop.prop[5].value;
		reducedamage_new = talentXml.souls.soul[orgSoulUpgradeLv - 1].add_prop.prop[6].value;
		// Level 1 has no previous entry, so every old value is "0".
		if (orgSoulUpgradeLv == 1)
		{
			hp = "0";
			attack = "0";
			precision = "0";
			miss = "0";
			speed = "0";
			extradamage = "0";
			reducedamage = "0";
		}
		else
		{
			hp = talentXml.souls.soul[orgSoulUpgradeLv - 2].add_prop.prop[0].value;
			attack = talentXml.souls.soul[orgSoulUpgradeLv - 2].add_prop.prop[1].value;
			precision = talentXml.souls.soul[orgSoulUpgradeLv - 2].add_prop.prop[2].value;
			miss = talentXml.souls.soul[orgSoulUpgradeLv - 2].add_prop.prop[3].value;
			speed = talentXml.souls.soul[orgSoulUpgradeLv - 2].add_prop.prop[4].value;
			extradamage = talentXml.souls.soul[orgSoulUpgradeLv - 2].add_prop.prop[5].value;
			reducedamage = talentXml.souls.soul[orgSoulUpgradeLv - 2].add_prop.prop[6].value;
		}
	}
}

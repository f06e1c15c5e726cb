/*
 * Result window for using a tool item on an organism, showing its values before and after.
 * Two-argument initPanel and three-argument updatePanel show stat changes; the four-argument
 * overloads show a skill grade change. initPanel reads old values from
 * PVZ_compound_manager.GetOrginfoOld(), while updatePanel takes them as a PVZ_oldOrg argument. The
 * tool id picks the layout: 16 and 834–836 change quality, 17 changes growth, 13–15 restore HP,
 * and other ranges teach skills or raise one stat. Every panel method starts with InitLabel and
 * then hides unused child groups under root by name.
 */
using UnityEngine;

public class PVZ_windowQianghua : NGUI_windowBase
{
    /// <summary>
    /// Assigned only by the two-argument initPanel; the share button reads its name.
    /// </summary>
    public PVZ_organisms_info orginfo;
    public PVZ_Tool_info toolinfo;
    public UILabel textLabel_description;
    public PVZ_organisms_info newInfo;
    public PVZ_oldOrg oldOrg;
    public UITexture plant1;
    public UITexture plant2;
    public UITexture plant3;
    public UISlicedSprite arrow;

    public UILabel Quality;

    public UILabel Attack;
    public UILabel Hp;
    public UILabel Miss;
    public UILabel Preci;
    public UILabel Pull;

    public BigNumController AttackNum;
    public BigNumController HpNum;
    public BigNumController MissNum;
    public BigNumController PreciNum;
    public BigNumController PullNum;
    public BigNumController HuiFuNum;
    public int weiboFeedID = -1;
    public UILabel textLabel_huifu_skill_label;
    public UILabel textLabel_skill_label;
    public Transform root;
    /// <summary>
    /// In initPanel this is the same object as orginfo and supplies every "after" value.
    /// </summary>
    private PVZ_organisms_info qianghua_orginfo;
    /// <summary>
    /// Snapshot of the organism before the change; its fields are strings, shown as text directly
    /// or parsed with GetValue_Decimal.
    /// </summary>
    private PVZ_compound_manager.Orginfo_old orginfo_old;
    public UILabel share;
	
	public UISprite share_sp;
	public UIButton share_bt;
	public UIButton sure;
	
	protected override void begin()
	{
		base.begin();
		// Both the confirm and share button transforms go to game_manager.CheckShowShareButton on
		// every begin, which decides how the share button appears.
		game_manager.CheckShowShareButton(sure.transform, share_bt.transform, true);
	}

    public override void buttonEventBase(string gameObjName)
    {
        base.buttonEventBase(gameObjName);
        // Only ButtonShare is handled here; other names are left to the base class. Without a
        // prior two-argument initPanel, orginfo is null and pressing share does nothing.
        if (gameObjName == "ButtonShare")
        {
            if (this.orginfo == null)
                return;
            PVZ_windowShareMessage.ShowShareMessageWindow(3, this.orginfo.Get_name());
        }
    }

    /// <summary>
    /// Clears every stat label and number controller so values from an earlier call cannot remain;
    /// each panel method calls it first.
    /// </summary>
    private void InitLabel()
    {
        this.Hp.text = "";
        this.Attack.text = "";
        this.Preci.text = "";
        this.Miss.text = "";
        this.Pull.text = "";

        this.HuiFuNum.InitLabel();
        this.HpNum.InitLabel();
        this.AttackNum.InitLabel();
        this.PreciNum.InitLabel();
        this.MissNum.InitLabel();
        this.PullNum.InitLabel();

        this.Quality.text = "";
    }

    /// <summary>
    /// Each number controller gets three slots: old value, new value, and an empty third slot,
    /// which the stat-boost path in initPanel fills with the difference instead. The quality line
    /// uses an NGUI [ff0000] colour tag so the new quality shows in red.
    /// </summary>
    private void InitUI(PVZ_oldOrg oldOrg, PVZ_organisms_info newOrg)
    {
        this.HpNum.InitUI(new string[] { oldOrg.hp_max.ToString(), newOrg.Get_Hp_max().ToString(), "" });
        this.AttackNum.InitUI(new string[] { oldOrg.Attack.ToString(), newOrg.Get_Attack().ToString(), "" });
        this.PreciNum.InitUI(new string[] { oldOrg.Precision.ToString(), newOrg.Get_Precision().ToString(), "" });
        this.MissNum.InitUI(new string[] { oldOrg.Miss.ToString(), newOrg.Get_Miss().ToString(), "" });
        this.PullNum.InitUI(new string[] { oldOrg.pullulation.ToString(), newOrg.Get_pullulation().ToString(), "" });
        this.Quality.text = PVZ_XML_manager.getLanguageByName("@window052") + ":  " + oldOrg.quality_name + "  -  [ff0000]" + newOrg.Get_quality_name();

        this.Hp.text = PVZ_XML_manager.getLanguageByName("@window016") + ":  ";
        this.Attack.text = PVZ_XML_manager.getLanguageByName("@window012") + ":  ";
        this.Preci.text = PVZ_XML_manager.getLanguageByName("@window015") + ":  ";
        this.Miss.text = PVZ_XML_manager.getLanguageByName("@IOS_orgAttr_000") + ":  ";
        this.Pull.text = PVZ_XML_manager.getLanguageByName("@IOS_orgAttr_001") + ":  ";
    }

    /// <summary>
    /// Same table as the overload above, but the old values come from the compound manager's
    /// Orginfo_old string fields, including its quality name.
    /// </summary>
    private void InitUI(PVZ_compound_manager.Orginfo_old oldOrg, PVZ_organisms_info newOrg)
    {
        this.HpNum.InitUI(new string[] { oldOrg.HP_max.ToString(), newOrg.Get_Hp_max().ToString(), "" });
        this.AttackNum.InitUI(new string[] { oldOrg.attack.ToString(), newOrg.Get_Attack().ToString(), "" });
        this.PreciNum.InitUI(new string[] { oldOrg.precision.ToString(), newOrg.Get_Precision().ToString(), "" });
        this.MissNum.InitUI(new string[] { oldOrg.miss.ToString(), newOrg.Get_Miss().ToString(), "" });
        this.PullNum.InitUI(new string[] { oldOrg.pullulation.ToString(), newOrg.Get_pullulation().ToString(), "" });
        this.Quality.text = PVZ_XML_manager.getLanguageByName("@window052") + ":  " + oldOrg.quality + "  -  [ff0000]" + newOrg.Get_quality_name();

        this.Hp.text = PVZ_XML_manager.getLanguageByName("@window016") + ":  ";
        this.Attack.text = PVZ_XML_manager.getLanguageByName("@window012") + ":  ";
        this.Preci.text = PVZ_XML_manager.getLanguageByName("@window015") + ":  ";
        this.Miss.text = PVZ_XML_manager.getLanguageByName("@IOS_orgAttr_000") + ":  ";
        this.Pull.text = PVZ_XML_manager.getLanguageByName("@IOS_orgAttr_001") + ":  ";
    }
	
    /// <summary>
    /// Handles only tool ids 16, 834–836 and 17; for any other id the panel stays as InitLabel left
    /// it. It stores newOrg in newInfo, not orginfo, so sharing stays unavailable after this call
    /// alone.
    /// </summary>
    public void updatePanel(PVZ_oldOrg oldOrg, PVZ_Tool_info toolinfo, PVZ_organisms_info newOrg)
    {
        this.oldOrg = oldOrg;
        this.toolinfo = toolinfo;
        this.newInfo = newOrg;
        this.InitLabel();
		
		// Quality-change tools: both badges are resolved by set_qualityImage from the old and new
		// quality names, and the growth group is hidden.
		if(toolinfo.Get_id() == 16 || toolinfo.Get_id() == 834 || toolinfo.Get_id() == 835 || toolinfo.Get_id() == 836)
        {
            this.textLabel_description.text = PVZ_XML_manager.getLanguageByName("@window061", oldOrg.name, "", "", "", "");
            GameObject labels = this.root.FindChild("pinzhi_labels").gameObject;
            labels.transform.FindChild("pinzhi_label1").GetComponent<UISprite>().spriteName = PVZ_organisms_manager.set_qualityImage(oldOrg.quality_name);
            labels.transform.FindChild("pinzhi_label2").GetComponent<UISprite>().spriteName = PVZ_organisms_manager.set_qualityImage(this.newInfo.Get_quality_name());
            this.root.FindChild("grow_labels").gameObject.SetActive(false);
        }
        else if (toolinfo.Get_id() == 17)
        {
            this.textLabel_description.text = PVZ_XML_manager.getLanguageByName("@window060", oldOrg.name, "", "", "", "");
            GameObject growLabels = this.root.FindChild("grow_labels").gameObject;
            growLabels.transform.FindChild("grow_label1").GetComponent<UILabel>().text = oldOrg.pullulation.ToString();
            growLabels.transform.FindChild("grow_label2").GetComponent<UILabel>().text = this.newInfo.Get_pullulation().ToString();
            this.root.FindChild("pinzhi_labels").gameObject.SetActive(false);
			
        }
        // Repeats the id set of both branches above so they share the stat table and the
        // before/after icons.
        if (toolinfo.Get_id() == 16 || toolinfo.Get_id() == 834 || toolinfo.Get_id() == 835 || toolinfo.Get_id() == 836 || toolinfo.Get_id() == 17)
        {
            this.textLabel_huifu_skill_label.text = "";
            this.InitUI(oldOrg, newOrg);
            // A new Material copy is made on every call, so the icon texture is set on this
            // widget's own material rather than on the one it started with.
            this.plant1.material = new Material(this.plant1.material);
            this.plant1.material.mainTexture = (Texture)Resources.Load("PVZ/texture/org_ico/" + oldOrg.img_id);
            this.plant2.material = new Material(this.plant2.material);
            this.plant2.material.mainTexture = (Texture)Resources.Load("PVZ/texture/org_ico/" + newInfo.Get_img_id());
            this.plant3.gameObject.SetActive(false);
            this.textLabel_skill_label.gameObject.SetActive(false);
        }
    }
	
	/// <summary>
	/// The first if/else sets the description and the quality or growth group; the second chain
	/// fills the stats and icons for each tool id family. Ids outside every listed range leave the
	/// panel cleared.
	/// </summary>
	public void initPanel(PVZ_organisms_info orginfo, PVZ_Tool_info toolinfo)
    {
        this.orginfo = orginfo;
        this.toolinfo = toolinfo;
        this.InitLabel();
        this.qianghua_orginfo = orginfo;
        this.orginfo_old = PVZ_compound_manager.GetOrginfoOld();
		UnityEngine.Debug.LogError("tool id::" + toolinfo.Get_id());
		
        if (toolinfo.Get_id() == 16 || toolinfo.Get_id() == 834 || toolinfo.Get_id() == 835 || toolinfo.Get_id() == 836)
        {
            this.textLabel_description.text = PVZ_XML_manager.getLanguageByName("@window061", orginfo.Get_name(), "", "", "", "");
            GameObject labels = this.root.FindChild("pinzhi_labels").gameObject;
            labels.transform.FindChild("pinzhi_label1").GetComponent<UISprite>().spriteName = PVZ_organisms_manager.set_qualityImage(this.orginfo_old.quality);
            labels.transform.FindChild("pinzhi_label2").GetComponent<UISprite>().spriteName = PVZ_organisms_manager.set_qualityImage(qianghua_orginfo.Get_quality_name());
            this.root.FindChild("grow_labels").gameObject.SetActive(false);
        }
        else if (toolinfo.Get_id() == 17)
        {
            this.textLabel_description.text = PVZ_XML_manager.getLanguageByName("@window060", orginfo.Get_name(), "", "", "", "");
            GameObject growLabels = this.root.FindChild("grow_labels").gameObject;
            // orginfo_old.pullulation is already a string, so it goes to the label unconverted,
            // while the new value needs ToString.
            growLabels.transform.FindChild("grow_label1").GetComponent<UILabel>().text = this.orginfo_old.pullulation;
            growLabels.transform.FindChild("grow_label2").GetComponent<UILabel>().text = this.qianghua_orginfo.Get_pullulation().ToString();
            this.root.FindChild("pinzhi_labels").gameObject.SetActive(false);
        }
        // Restore tools: if current HP differs from max HP, the restore text and current HP are
        // shown through HuiFuNum; otherwise a different message appears and no number. Only the
        // single plant3 icon stays; both compare icons and the arrow are hidden.
        if (toolinfo.Get_id() >= 13 && toolinfo.Get_id() <= 15)
        {
            this.textLabel_description.text = PVZ_XML_manager.getLanguageByName("@window025", "", "", "", "", "");
            if (qianghua_orginfo.Get_Hp() != this.qianghua_orginfo.Get_Hp_max())
            {
                this.textLabel_huifu_skill_label.text = PVZ_XML_manager.getLanguageByName("@window026", orginfo.Get_name(), "", "", "", "");
                this.HuiFuNum.InitUI(this.qianghua_orginfo.Get_Hp().ToString());
            }
            else
            {
                this.textLabel_huifu_skill_label.text = PVZ_XML_manager.getLanguageByName("@window027", orginfo.Get_name(), "", "", "", "");
            }
            this.plant3.material = new Material(this.plant3.material);
            this.plant3.material.mainTexture = (Texture)Resources.Load("PVZ/texture/org_ico/" + qianghua_orginfo.Get_img_id());
            this.root.FindChild("pinzhi_labels").gameObject.SetActive(false);
            this.root.FindChild("grow_labels").gameObject.SetActive(false);
            this.textLabel_skill_label.gameObject.SetActive(false);
            this.plant1.gameObject.SetActive(false);
            this.plant2.gameObject.SetActive(false);
            this.arrow.gameObject.SetActive(false);
        }
        else if (toolinfo.Get_id() == 16 || toolinfo.Get_id() == 834 || toolinfo.Get_id() == 835 || toolinfo.Get_id() == 836 || toolinfo.Get_id() == 17)
        {
            this.textLabel_huifu_skill_label.text = "";
            this.InitUI(this.orginfo_old, qianghua_orginfo);
            this.plant1.material = new Material(this.plant1.material);
            this.plant1.material.mainTexture = (Texture)Resources.Load("PVZ/texture/org_ico/" + orginfo_old.img_id);
            this.plant2.material = new Material(this.plant2.material);
            this.plant2.material.mainTexture = (Texture)Resources.Load("PVZ/texture/org_ico/" + qianghua_orginfo.Get_img_id());
            this.plant3.gameObject.SetActive(false);
            this.textLabel_skill_label.gameObject.SetActive(false);
        }
        else if ((toolinfo.Get_id() >= 49 && toolinfo.Get_id() <= 73) || (toolinfo.Get_id() >= 464 && toolinfo.Get_id() <= 470) || toolinfo.Get_id() == 787)
        {
            skill_ctrl learnedSkill = GameObject.Find("PVZ_windowTagCompound_zhiwuqianghua").GetComponent<PVZ_windowTagCompound_zhiwuqianghua>().buttons[0].GetComponent<PVZ_buttonQianghua>().skillctrl;
            this.textLabel_description.text = PVZ_XML_manager.getLanguageByName("@window028", "", "", "", "", "");
            this.textLabel_skill_label.text = PVZ_XML_manager.getLanguageByName("@window029", orginfo.Get_name(), learnedSkill.name, "", "", "");
            this.textLabel_huifu_skill_label.text = learnedSkill.describe;
            plant1.material = new Material(this.plant1.material);
            this.plant1.material.mainTexture = (Texture)Resources.Load("PVZ/texture/org_ico/" + orginfo.Get_img_id());
            this.plant2.material = new Material(this.plant2.material);
            this.plant2.material.mainTexture = (Texture)Resources.Load("PVZ/texture/tool_ico/" + toolinfo.Get_img_id());
            this.plant3.gameObject.SetActive(false);
            this.root.FindChild("pinzhi_labels").gameObject.SetActive(false);
            this.root.FindChild("grow_labels").gameObject.SetActive(false);
        }
        else if ((toolinfo.Get_id() >= 614 && toolinfo.Get_id() <= 633) || (toolinfo.Get_id() >= 1008 && toolinfo.Get_id() <= 1026))
        {
            this.plant1.material = new Material(this.plant1.material);
            this.plant1.material.mainTexture = (Texture)Resources.Load("PVZ/texture/org_ico/" + orginfo.Get_img_id());
            this.plant2.material = new Material(this.plant2.material);
            this.plant2.material.mainTexture = (Texture)Resources.Load("PVZ/texture/tool_ico/" + toolinfo.Get_img_id());
            // The Hp label and HpNum act as the one stat row for whichever stat is raised; the
            // header text is replaced per stat below.
            this.HpNum.gameObject.SetActive(true);
            this.Hp.gameObject.SetActive(true);
            if ((toolinfo.Get_id() >= 614 && toolinfo.Get_id() <= 617) || (toolinfo.Get_id() >= 1008 && toolinfo.Get_id() <= 1010))
			
            {
                // Difference is new minus the parsed old value, e.g. old "120" and new 150 give
                // "30"; the controller gets old, old, difference.
                string number = (qianghua_orginfo.Get_Hp_max() - PVZ_XML_manager.GetValue_Decimal(this.orginfo_old.HP_max)).ToString();
                this.Hp.text = PVZ_XML_manager.getLanguageByName("@window144");
                this.HpNum.InitUI(new[] { orginfo_old.HP_max, orginfo_old.HP_max, number });
                this.textLabel_description.text = PVZ_XML_manager.getLanguageByName("@window139", orginfo.Get_name(), "", "", "", "");
            }
            else if ((toolinfo.Get_id() >= 618 && toolinfo.Get_id() <= 621) || (toolinfo.Get_id() >= 1012 && toolinfo.Get_id() <= 1014))
            {
                string number = (qianghua_orginfo.Get_Attack() - PVZ_XML_manager.GetValue_Decimal(this.orginfo_old.attack)).ToString();
                this.Hp.text = PVZ_XML_manager.getLanguageByName("@window146");
                this.HpNum.InitUI(new[] { orginfo_old.attack, orginfo_old.attack, number });
                this.textLabel_description.text = PVZ_XML_manager.getLanguageByName("@window141", orginfo.Get_name(), "", "", "", "");
            }
            else if ((toolinfo.Get_id() >= 622 && toolinfo.Get_id() <= 625) || (toolinfo.Get_id() >= 1016 && toolinfo.Get_id() <= 1018))
            {
                string number = (qianghua_orginfo.Get_Precision() - PVZ_XML_manager.GetValue_Decimal(this.orginfo_old.precision)).ToString();
                this.Hp.text = PVZ_XML_manager.getLanguageByName("@window145");
                this.HpNum.InitUI(new[] { orginfo_old.precision, orginfo_old.precision, number });
                this.textLabel_description.text = PVZ_XML_manager.getLanguageByName("@window140", orginfo.Get_name(), "", "", "", "");
            }
            else if ((toolinfo.Get_id() >= 626 && toolinfo.Get_id() <= 629) || (toolinfo.Get_id() >= 1020 && toolinfo.Get_id() <= 1022))
            {
                string number = (qianghua_orginfo.Get_Miss() - PVZ_XML_manager.GetValue_Decimal(this.orginfo_old.miss)).ToString();
                this.Hp.text = PVZ_XML_manager.getLanguageByName("@window147");
                this.HpNum.InitUI(new[] { orginfo_old.miss, orginfo_old.miss, number });
                this.textLabel_description.text = PVZ_XML_manager.getLanguageByName("@window142", orginfo.Get_name(), "", "", "", "");
            }
            else if ((toolinfo.Get_id() >= 630 && toolinfo.Get_id() <= 633) || (toolinfo.Get_id() >= 1024 && toolinfo.Get_id() <= 1026))
            {
                // Speed is not kept on orginfo_old, so its old value comes from the static
                // PVZ_compound_manager.Orginfo_old_speed.
                string number = (qianghua_orginfo.Get_Speed() - PVZ_XML_manager.GetValue_Decimal(PVZ_compound_manager.Orginfo_old_speed)).ToString();
                this.Hp.text = PVZ_XML_manager.getLanguageByName("@window148");
                this.HpNum.InitUI(new[] { PVZ_compound_manager.Orginfo_old_speed, PVZ_compound_manager.Orginfo_old_speed, number });
                this.textLabel_description.text = PVZ_XML_manager.getLanguageByName("@window143", orginfo.Get_name(), "", "", "", "");
            }
            // Clears both skill labels and hides the groups this layout does not use.
            this.textLabel_skill_label.text = "";
            this.textLabel_huifu_skill_label.text = "";
            this.root.FindChild("pinzhi_labels").gameObject.SetActive(false);
            this.root.FindChild("grow_labels").gameObject.SetActive(false);
            this.plant3.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Skill upgrade view for tool ids 49–73, 464–471 and 79–81: grow_labels show the skill grade
    /// before and after, and both icons use the same tool icon. Other ids leave only the cleared
    /// labels.
    /// </summary>
    public void updatePanel(PVZ_organisms_info orginfo, PVZ_Tool_info toolinfo, skill_ctrl skill, skill_ctrl qianghua_orgSkill)
    {
        this.InitLabel();

        if ((toolinfo.Get_id() >= 49 && toolinfo.Get_id() <= 73) || (toolinfo.Get_id() >= 464 && toolinfo.Get_id() <= 471) || (toolinfo.Get_id() >= 79 && toolinfo.Get_id() <= 81))
		{
			this.textLabel_description.text = PVZ_XML_manager.getLanguageByName("@window031", "", "", "", "", "");
			// The text shown is the upgraded skill's description, not the current one's.
			this.textLabel_huifu_skill_label.text = qianghua_orgSkill.describe;
			GameObject labels = this.root.FindChild("grow_labels").gameObject;
			labels.transform.FindChild("grow_label1").GetComponent<UILabel>().text = skill.grade;
			labels.transform.FindChild("grow_label2").GetComponent<UILabel>().text = qianghua_orgSkill.grade;
			this.plant1.material = new Material(this.plant1.material);
			this.plant1.material.mainTexture = (Texture)Resources.Load("PVZ/texture/tool_ico/" + toolinfo.Get_img_id());
			this.plant2.material = new Material(this.plant2.material);
			this.plant2.material.mainTexture = (Texture)Resources.Load("PVZ/texture/tool_ico/" + toolinfo.Get_img_id());
			this.plant3.gameObject.SetActive(false);
			this.root.FindChild("skill_strengthen_label").gameObject.SetActive(false);
			// Unlike the matching initPanel overload, this one also hides the quality badges.
			this.root.Find("pinzhi_labels").gameObject.SetActive(false);
		}
	}

    /// <summary>
    /// Same skill grade view as the four-argument updatePanel, but for ids 49–73, 464–470 and 787,
    /// and it leaves the quality group visible.
    /// </summary>
    public void initPanel(PVZ_organisms_info orginfo, PVZ_Tool_info toolinfo, skill_ctrl skill, skill_ctrl qianghua_orgSkill)
    {
        this.InitLabel();

        if ((toolinfo.Get_id() >= 49 && toolinfo.Get_id() <= 73) || (toolinfo.Get_id() >= 464 && toolinfo.Get_id() <= 470) || toolinfo.Get_id() == 787)
		{
			this.textLabel_description.text = PVZ_XML_manager.getLanguageByName("@window031", "", "", "", "", "");
			this.textLabel_huifu_skill_label.text = qianghua_orgSkill.describe;
			GameObject labels = this.root.FindChild("grow_labels").gameObject;
			labels.transform.FindChild("grow_label1").GetComponent<UILabel>().text = skill.grade;
			labels.transform.FindChild("grow_label2").GetComponent<UILabel>().text = qianghua_orgSkill.grade;
			this.plant1.material = new Material(this.plant1.material);
			this.plant1.material.mainTexture = (Texture)Resources.Load("PVZ/texture/tool_ico/" + toolinfo.Get_img_id());
			this.plant2.material = new Material(this.plant2.material);
			this.plant2.material.mainTexture = (Texture)Resources.Load("PVZ/texture/tool_ico/" + toolinfo.Get_img_id());
			this.plant3.gameObject.SetActive(false);
			this.root.FindChild("skill_strengthen_label").gameObject.SetActive(false);
		}
	}

    /// <summary>
    /// Overridden with an empty body, so the base handling of the finished opening animation does
    /// not run for this window.
    /// </summary>
    public override void OnStartAnimComplete()
    {
    }

    public override void OnBeginclosewindow()
    {
        base.OnBeginclosewindow();
    }

    public void initOrgInfo()
    {
    }
}

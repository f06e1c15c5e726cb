/*
 * Shows the result after a plant is evolved or compounded, with before and after images, stats and
 * quality. Which case applies is chosen by the parent window's GameObject name. The old stats come
 * from PVZ_compound_manager for evolution; for compounding they are worked out by subtracting the
 * recorded bonuses from the new values. The OK button can place a guide arrow on the compound
 * window's close button for three task and plant pairings, and tutorial steps 27 and 28 advance or
 * close windows when the animations finish.
 */
using UnityEngine;

public class PVZ_windowJinHua : NGUI_windowBase {

    /// <summary>
    /// Plant order IDs checked together with task duty codes in buttonEventBase.
    /// </summary>
    private const int kuijiaxiaomaoId = 164;

    private const int tianshihuangdoupaoId = 20;

    private const int chaoyiwukongId = 111;

    public PVZ_organisms_info orginfo;

    public UILabel textLabel_description;
    public UITexture plant1;
    public UITexture plant2;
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

    public PVZ_organisms_info jinhua_orginfo;

    private string num;
    private PVZ_compound_manager.Orginfo_old orginfo_old;

    public UILabel share;
    public UISprite share_sp;

    public UIButton share_bt;

    public NGUI_windowBase parenth_win;

    public UIButton sure;

    public int weiboFeedID = -1;

    private Material plant1Material, plant2Material;
	public PVZ_windowJinHua()
	{
		
	}
	// Use this for initialization
	protected override void begin ()
	{
		base.begin ();
		
		if (game_manager.Player.isNewPlayer) {
			// For a new player the OK button is centered horizontally and the share button hidden
			// by scaling it to zero, before CheckShowShareButton runs.
			sure.transform.localPosition = new Vector3(0, sure.transform.localPosition.y, sure.transform.localPosition.z);
			share_bt.transform.localScale = Vector3.zero;
		}

        game_manager.CheckShowShareButton(sure.transform, share_bt.transform, true);
	}
	//--------------------------------------------
	public override void buttonEventBase (string gameObjName)
	{
		base.buttonEventBase (gameObjName);
		if (gameObjName == "ButtonShare") {
            PVZ_windowShareMessage.ShowShareMessageWindow(3, jinhua_orginfo.Get_name());
		}

        else if (gameObjName == "ButtonOK") {
            // Matches one of three task and plant pairings: each duty code counts only with its
            // own plant order ID.
            if (PVZ_windowTask.taskClass.duty_code == "evaluation6_organism2" && orginfo.Get_OrderId() == kuijiaxiaomaoId || (PVZ_windowTask.taskClass.duty_code == "evaluation2_organism11" && orginfo.Get_OrderId() == tianshihuangdoupaoId || PVZ_windowTask.taskClass.duty_code == "evaluation_organism16" && orginfo.Get_OrderId() == chaoyiwukongId)) {
                // Only while the task status is "0" does the arrow go on the compound window's
                // close button, and only if it has none yet.
                if (PVZ_windowTask.taskClass.status == "0") {
                    Transform compoundWindow = fatherWindow.transform.parent.FindChild("PVZ_windowCompound");
                    if (compoundWindow != null) {
                        Transform closeButton = compoundWindow.FindChild("root").FindChild("buttonclose");
                        if (closeButton.FindChild("Arrorw") == null)
                            NGUI_manager.mainWindow.SetArrorw(closeButton,new Vector3(-38,4,-30),new Vector3(-1.5f,1.5f,1f),new Vector3(0,0,90));
                    }
                }
            }
        }
	}

    public override void OnOverAnimComplete()
    {
        base.OnOverAnimComplete();

        if (game_manager.Player.newPlayer_win != null && game_manager.Player.newPlayer_win.STEP == 28)
        {
            // At tutorial step 28 the compound window is closed when this window finishes closing.
            PVZ_windowCommpound win = transform.parent.FindChild("PVZ_windowCompound").GetComponent<PVZ_windowCommpound>();
            win.buttonEventBase("buttonclose");
            win.hideWindow();
        }
    }

    public void InitLabel()
    {
        Hp.text = PVZ_XML_manager.getLanguageByName("@window016") + ":  ";
        Attack.text = PVZ_XML_manager.getLanguageByName("@window012") + ":  ";
        Miss.text = PVZ_XML_manager.getLanguageByName("@window013") + ":  ";
        Preci.text = PVZ_XML_manager.getLanguageByName("@window015") + ":  ";
        Pull.text = PVZ_XML_manager.getLanguageByName("@window062") + ":  ";
    }

    /// <summary>
    /// fatherWindow must already be set, and for evolution jinhua_orginfo too; i_info picks which
    /// stat shows a bonus (445 HP, 446 attack, 448 precision, 447 miss, 449 speed).
    /// </summary>
    public void initPanel(int i_info)
    {
        InitLabel();

        if (fatherWindow.gameObject.name == "PVZ_windowTagCompound_zhiwujinghua")
        {
            // Evolution shows stored old stats against the new plant's stats, with the third slot
            // left empty.
            orginfo_old = PVZ_compound_manager.GetOrginfoOld();
            textLabel_description.text = PVZ_XML_manager.getLanguageByName("@window059", jinhua_orginfo.Get_name(), string.Empty, string.Empty, string.Empty, string.Empty);
            HpNum.InitUI(new string[] { orginfo_old.HP_max, jinhua_orginfo.Get_Hp_max().ToString(), string.Empty });
            AttackNum.InitUI(new string[] { orginfo_old.attack, jinhua_orginfo.Get_Attack().ToString(), string.Empty });
            PreciNum.InitUI(new string[] { orginfo_old.precision, jinhua_orginfo.Get_Precision().ToString(), string.Empty });
            MissNum.InitUI(new string[] { orginfo_old.miss, jinhua_orginfo.Get_Miss().ToString(), string.Empty });
            PullNum.InitUI(new string[] { orginfo_old.pullulation, jinhua_orginfo.Get_pullulation().ToString(), string.Empty });
            Quality.text = PVZ_XML_manager.getLanguageByName("@window052") + ":  " + orginfo_old.quality + "  -  [ff0000]" + jinhua_orginfo.Get_quality_name();
        }
        else if (fatherWindow.gameObject.name == "PVZ_windowTagCompound_zhiwuhecheng")
        {
            // When compounding, the result is the plant itself, so both images and quality names
            // refer to orginfo.
            jinhua_orginfo = orginfo;
            textLabel_description.text = PVZ_XML_manager.getLanguageByName("@window050", orginfo.Get_name(), string.Empty, string.Empty, string.Empty, string.Empty);

            // Old HP is current minus the recorded bonus: HP 1200 with hp_added "200" gives 1000,
            // so the slots read 1000, 1000 and, when i_info is 445, "200".
            decimal data = GetOldData(orginfo.Get_Hp_max().ToString(), PVZ_windowTagCompound_zhiwuhecheng.hp_added);
            if (i_info == 445)
                HpNum.InitUI(new string[] { data.ToString(), data.ToString(), PVZ_windowTagCompound_zhiwuhecheng.hp_added });
            else
                HpNum.InitUI(new string[] { data.ToString(), data.ToString(), string.Empty });

            data = GetOldData(orginfo.Get_Attack().ToString(), PVZ_windowTagCompound_zhiwuhecheng.attack_added);
            if (i_info == 446)
                AttackNum.InitUI(new string[] { data.ToString(), data.ToString(), PVZ_windowTagCompound_zhiwuhecheng.attack_added });
            else
                AttackNum.InitUI(new string[] { data.ToString(), data.ToString(), string.Empty });

            data = GetOldData(orginfo.Get_Precision().ToString(), PVZ_windowTagCompound_zhiwuhecheng.precision_added);
            if (i_info == 448)
                PreciNum.InitUI(new string[] { data.ToString(), data.ToString(), PVZ_windowTagCompound_zhiwuhecheng.precision_added });
            else
                PreciNum.InitUI(new string[] { data.ToString(), data.ToString(), string.Empty });

            data = GetOldData(orginfo.Get_Miss().ToString(), PVZ_windowTagCompound_zhiwuhecheng.miss_added);
            if (i_info == 447)
                MissNum.InitUI(new string[] { data.ToString(), data.ToString(), PVZ_windowTagCompound_zhiwuhecheng.miss_added });
            else
                MissNum.InitUI(new string[] { data.ToString(), data.ToString(), string.Empty });

            data = GetOldData(orginfo.Get_Speed().ToString(), PVZ_windowTagCompound_zhiwuhecheng.speed_added);
            // In the compound case this row is relabelled and shows speed instead of growth.
            Pull.text = PVZ_XML_manager.getLanguageByName("@window014") + ":  ";
            if (i_info == 449)
                PullNum.InitUI(new string[] { data.ToString(), data.ToString(), PVZ_windowTagCompound_zhiwuhecheng.speed_added });
            else
                PullNum.InitUI(new string[] { data.ToString(), data.ToString(), string.Empty });
            Quality.text = PVZ_XML_manager.getLanguageByName("@window052") + ":  " + orginfo.Get_quality_name() + "  -  [ff0000]" + jinhua_orginfo.Get_quality_name();
        }


        // Each texture gets its own material copy, made once and reused when the screen opens
        // again, so that changing mainTexture does not affect other widgets sharing the material.
        if (plant1Material == null)
            plant1.material = plant1Material = new Material(plant1.material);
        // The left image is the old plant: a stored image ID when compounding, the old info's
        // img_id when evolving.
        if (fatherWindow.gameObject.name == "PVZ_windowTagCompound_zhiwuhecheng")
            plant1.material.mainTexture = Resources.Load("PVZ/texture/org_ico/" + PVZ_compound_manager.Orginfo_old_imgID.ToString()) as Texture2D;
        else if (fatherWindow.gameObject.name == "PVZ_windowTagCompound_zhiwujinghua")
            plant1.material.mainTexture = Resources.Load("PVZ/texture/org_ico/" + orginfo_old.img_id.ToString()) as Texture2D;


        if (plant2Material == null)
            plant2.material = plant2Material = new Material(plant2.material);
        // The right image is always the resulting plant.
        plant2.material.mainTexture = Resources.Load("PVZ/texture/org_ico/" + jinhua_orginfo.Get_img_id().ToString()) as Texture2D;
		

	}
	

	public override void OnStartAnimComplete ()
	{
		// At tutorial step 27 the tutorial moves on once this window has opened.
		if(game_manager.Player.newPlayer_win!=null&&game_manager.Player.newPlayer_win.STEP==27)
		{
			game_manager.Player.newPlayer_win.MoveNextStep();
			game_manager.Player.newPlayer_win.refresh();
		}
	}

	public override void OnBeginclosewindow ()
	{
		base.OnBeginclosewindow ();
		
	}
	
	

	public void initOrgInfo()
	{
		
	}
	
	/// <summary>
	/// Both strings are parsed as decimals so fractional stats subtract without rounding.
	/// </summary>
	private decimal GetOldData(string data, string addedData)
	{
		decimal current = PVZ_XML_manager.GetValue_Decimal(data);
		decimal added = PVZ_XML_manager.GetValue_Decimal(addedData);
		return current - added;
	}
}

/*
 * Fills a player-profile window from game_manager.Player each time the window begins: level,
 * nickname, VIP badge, counters built from localized prefixes plus numbers, an experience bar, and
 * the avatar loaded over the network. With no player it only hides the friend button and returns,
 * so every label keeps whatever it held before.
 */
using UnityEngine;

public class PVZ_windowPlayerInfo : NGUI_windowBase
{
	public UILabel labelname;
	public UILabel RMB;
	public UILabel garden;
	public UILabel terr_num;
	public UILabel nowhunt;
	public UILabel Honour;
	public UILabel today_exp;
	public UILabel charm;
	public UISlider exp;
	public UILabel nowExp;
	public UILabel level;
	public UITexture playerHead;
	public UISprite vip_grade;
	public GameObject obj;
	
		public GameObject friendBT;
	
	private Material headMaterial;
	
	protected override void begin()
	{
		base.begin();

		// The friend button is hidden by zero scale before the null check, so it stays hidden even
		// when no player is loaded.
		friendBT.transform.localScale = Vector3.zero;
		if(game_manager.Player == null)
		{
			return;
		}
		
		level.text = "Lv." + game_manager.Player.grade.ToString();
		labelname.text = game_manager.Player.NickName;
		
		// Only VIP grades 1 to 4 choose a badge sprite and reveal obj at unit scale; any other
		// grade leaves both the sprite and obj's scale unchanged.
		if(game_manager.Player.VIP_grade == 1){
			vip_grade.transform.GetComponent<UISprite>().spriteName = "v1-1";
			obj.transform.localScale = new Vector3(1,1,1);
		}
		else if(game_manager.Player.VIP_grade == 2){
			vip_grade.transform.GetComponent<UISprite>().spriteName = "v2-1";
			obj.transform.localScale = new Vector3(1,1,1);
		}
		else if(game_manager.Player.VIP_grade == 3){
			vip_grade.transform.GetComponent<UISprite>().spriteName = "v3-1";
			obj.transform.localScale = new Vector3(1,1,1);
		}
		else if(game_manager.Player.VIP_grade == 4){
			vip_grade.transform.GetComponent<UISprite>().spriteName = "v4-1";
			obj.transform.localScale = new Vector3(1,1,1);
		}
		
		//if the vip time over,hide the vip image
		if(game_manager.Player._VipTime - game_manager.GetTimeStamp() < 0)
		{
			vip_grade.transform.localScale = Vector3.zero;
		}
		
		RMB.text = PVZ_XML_manager.getLanguageByName("@node013") + game_manager.Player.RMB.ToString();
		garden.text = PVZ_XML_manager.getLanguageByName("@IOS046") + game_manager.Player.nowFlowerpotNum.ToString() + "/" + game_manager.Player.flowerpotNum.ToString();
		// Shows challenges already used rather than those left, e.g. max 10 and remaining 3
		// display 7.
		terr_num.text = PVZ_XML_manager.getLanguageByName("@IOS047") + (game_manager.Player.challengeMaxCount - game_manager.Player.challengeRemainCount).ToString();
		
		nowhunt.text = PVZ_XML_manager.getLanguageByName("@IOS048") + game_manager.Player.nowHunts.ToString() + "/" + game_manager.Player.hunts.ToString();
		Honour.text = PVZ_XML_manager.getLanguageByName("@IOS049") + game_manager.Player.Honour.ToString();
		today_exp.text = PVZ_XML_manager.getLanguageByName("@IOS050") + game_manager.Player.today_exp.ToString() + "/" + game_manager.Player.today_exp_max.ToString();
		charm.text = PVZ_XML_manager.getLanguageByName("@IOS051") + game_manager.Player.charm.ToString();
		// Progress within the current level only: exp 150, exp_min 100, exp_max 300 give 50 / 200
		// = 0.25 here and "50/200" on the next line; the float cast makes the division fractional.
		exp.sliderValue = (game_manager.Player.exp - game_manager.Player.exp_min) / (float)(game_manager.Player.exp_max - game_manager.Player.exp_min);
		nowExp.text = (game_manager.Player.exp - game_manager.Player.exp_min).ToString() + "/" + (game_manager.Player.exp_max - game_manager.Player.exp_min).ToString();
		// The material is copied once, before the avatar is first loaded into it, so the image does
		// not land on a material other textures may use; later opens reuse the copy.
		if(headMaterial == null)
		{
			headMaterial = new UnityEngine.Material(playerHead.material);
		}
		playerHead.material = headMaterial;
		PVZ_networkManager.beginImageNode(playerHead, game_manager.Player.faceUrl1);
   	}
}

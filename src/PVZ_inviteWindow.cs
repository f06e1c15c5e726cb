/*
 * Shows invite rewards. On open it requests the reward list and builds one row per reward tier
 * from a template; it also lets the player fetch an invite code, share, and claim tiers. Requests
 * go through SendRequest with a node ID that Event_NetMessage switches on: 100 is the reward list,
 * 210 the invite code and 200 a claim, whose node description carries the row index. The parsed
 * tiers are kept in invites, which the claim reply reads again to show and grant the reward.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class PVZ_inviteWindow : NGUI_windowBase
{
	public static bool IsHideInvite = true;

	/// <summary>
	/// Set when a code request is sent and cleared when its reply arrives, so repeated clicks send
	/// only one request.
	/// </summary>
	private bool hasClickRequestInviteCode;

	/// <summary>
	/// Tiers from the last reward-list reply, in row order; ShowInviteReward indexes it by row.
	/// </summary>
	private List<PVZ_inviteClass> invites;

	public UILabel[] num;

	public UITexture[] tool;

	public UILabel[] Name;

	public int ciShu;

	public UILabel InviteCountRoot;

	public GameObject InviteRewardRoot;

	public GameObject InviteRewardTemplate;

	public GameObject GetInviteCodeButton;

	public GameObject MyInviteCode;

	public UIDraggablePanel content;

	/// <summary>
	/// Button of the last claim click, greyed out when the claim reply reports success.
	/// </summary>
	private UIButton currentReceiveRewardButton;

	/// <summary>
	/// Returns the first component of type T named name under root, including root itself; a null
	/// root searches from the scene's UIRoot. GetComponentsInChildren with no arguments skips
	/// inactive objects, so parts hidden with SetActive(false) are not found.
	/// </summary>
	private T GetNGUIPart<T>(Transform root, string name) where T : Component
	{
		if (root == null)
		{
			UIRoot uiroot = UnityEngine.Object.FindObjectOfType(typeof(UIRoot)) as UIRoot;
			if (uiroot != null)
			{
				root = uiroot.transform;
			}
		}
		foreach (T t in root.GetComponentsInChildren<T>())
		{
			if (t.name == name)
			{
				return t;
			}
		}
		return null;
	}

	protected override void begin()
	{
		base.begin();
		this.SetShareButton();
		this.RequestInviteRewardInfor();
	}

	private void RequestInviteRewardInfor()
	{
		string url = PVZ_networkManager.ServerPath + "/pvz/index.php/invite/index?&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		this.SendRequest(url, "getInviteRewardInfo", 100);
	}

	/// <summary>
	/// Turns num into sprite names, least significant digit first, with prefix r for red or y for
	/// yellow. Values above 999 are clamped, so non-negative input gives one to three names. For
	/// example, 407 gives y7, y0, y4, and 0 gives the single name y0.
	/// </summary>
	private List<string> GetImageNumberSpriteName(int num, bool isRedNumber)
	{
		List<string> spriteNames = new List<string>();
		if (num > 999)
		{
			num = 999;
		}
		if (num == 0)
		{
			if (isRedNumber)
			{
				spriteNames.Add("r0");
			}
			else
			{
				spriteNames.Add("y0");
			}
			return spriteNames;
		}
		while (num != 0)
		{
			int digit = num % 10;
			if (isRedNumber)
			{
				spriteNames.Add("r" + digit);
			}
			else
			{
				spriteNames.Add("y" + digit);
			}
			num /= 10;
		}
		return spriteNames;
	}

	/// <summary>
	/// Shows the digit names under numberRoot in the child container that matches the digit count
	/// (NumberOne, NumberTwo or NumberThree) and hides the other two.
	/// </summary>
	private void ShowImageNumber(GameObject numberRoot, List<string> numberStr)
	{
		if (numberRoot == null || numberStr == null)
		{
			return;
		}
		Transform digitsRoot = null;
		numberRoot.SetActive(true);
		int count = numberStr.Count;
		switch (count)
		{
		case 1:
		{
			digitsRoot = this.GetNGUIPart<Transform>(numberRoot.transform, "NumberOne");
			Transform otherDigits = this.GetNGUIPart<Transform>(numberRoot.transform, "NumberTwo");
			if (otherDigits != null)
			{
				otherDigits.gameObject.SetActive(false);
			}
			otherDigits = this.GetNGUIPart<Transform>(numberRoot.transform, "NumberThree");
			if (otherDigits != null)
			{
				otherDigits.gameObject.SetActive(false);
			}
			break;
		}
		case 2:
		{
			digitsRoot = this.GetNGUIPart<Transform>(numberRoot.transform, "NumberTwo");
			Transform otherDigits = this.GetNGUIPart<Transform>(numberRoot.transform, "NumberOne");
			if (otherDigits != null)
			{
				otherDigits.gameObject.SetActive(false);
			}
			otherDigits = this.GetNGUIPart<Transform>(numberRoot.transform, "NumberThree");
			if (otherDigits != null)
			{
				otherDigits.gameObject.SetActive(false);
			}
			break;
		}
		case 3:
		{
			digitsRoot = this.GetNGUIPart<Transform>(numberRoot.transform, "NumberThree");
			Transform otherDigits = this.GetNGUIPart<Transform>(numberRoot.transform, "NumberTwo");
			if (otherDigits != null)
			{
				otherDigits.gameObject.SetActive(false);
			}
			otherDigits = this.GetNGUIPart<Transform>(numberRoot.transform, "NumberOne");
			if (otherDigits != null)
			{
				otherDigits.gameObject.SetActive(false);
			}
			break;
		}
		}
		// Sprite Number(i+1) gets entry i, so Number1 holds the ones digit; for 407, Number1 shows
		// 7, Number2 shows 0 and Number3 shows 4.
		for (int i = numberStr.Count - 1; i >= 0; i--)
		{
			UISprite digitSprite = this.GetNGUIPart<UISprite>(digitsRoot, "Number" + (i + 1));
			if (digitSprite != null)
			{
				digitSprite.spriteName = numberStr[i];
				digitSprite.MakePixelPerfect();
				// After MakePixelPerfect, both scale axes are reduced by 5.
				digitSprite.transform.localScale = new Vector3(digitSprite.transform.localScale.x - 5f, digitSprite.transform.localScale.y - 5f, 0f);
			}
		}
	}

	/// <summary>
	/// Rebuilds the reward rows. Old children of InviteRewardRoot are destroyed, then count copies
	/// of the template are laid out 90 units apart going down, each filled from invites at the same
	/// index, so count must not exceed invites.Count.
	/// </summary>
	private void AddRewardTemplate(int count, List<PVZ_inviteClass> invites)
	{
		if (this.InviteRewardTemplate != null && this.InviteRewardRoot != null)
		{
			foreach (Transform old in this.InviteRewardRoot.transform)
			{
				// Destroy takes effect at the end of the frame, so the old rows still exist
				// alongside the new ones until then.
				UnityEngine.Object.Destroy(old.gameObject);
			}
			for (int i = 0; i < count; i++)
			{
				GameObject rewardRow = UnityEngine.Object.Instantiate(this.InviteRewardTemplate) as GameObject;
				if (rewardRow != null)
				{
					rewardRow.name = "rewardObj" + i;
					rewardRow.transform.parent = this.InviteRewardRoot.transform;
					rewardRow.transform.localPosition = new Vector3(23.65739f, i * -90, 0f);
					rewardRow.transform.localScale = Vector3.one;
					rewardRow.SetActive(true);
					this.SetRewardInfor(invites[i], rewardRow, i);
				}
			}
		}
	}

	/// <summary>
	/// Fills one row: the count label and icon come from the tier's first tool, then the press tip,
	/// the claim button and the digit sprites are set up.
	/// </summary>
	private void SetRewardInfor(PVZ_inviteClass invite, GameObject rewardObjRoot, int index)
	{
		if (invite != null && rewardObjRoot != null)
		{
			UILabel rewardCountLabel = this.GetNGUIPart<UILabel>(rewardObjRoot.transform, "rewardCount");
			if (rewardCountLabel != null)
			{
				if (invite.tools != null)
				{
					if (invite.tools.Count > 0)
					{
						rewardCountLabel.text = "x" + invite.tools[0].amount;
					}
				}
			}
			UITexture rewardIcon = this.GetNGUIPart<UITexture>(rewardObjRoot.transform, "Background");
			if (rewardIcon != null)
			{
				// Each row gets its own material copy, so assigning mainTexture changes only this
				// row's icon.
				rewardIcon.material = new Material(rewardIcon.material);
				// A tier with no tools shows no icon.
				if (invite.tools.Count > 0)
				{
					string path = "PVZ/texture/tool_ico/" + PVZ_Tool_manager.getToolInfoByID((int)PVZ_XML_manager.GetValue(invite.tools[0].id)).Get_img_id();
					rewardIcon.material.mainTexture = (Resources.Load(path) as Texture2D);
				}
				this.SetRewardImagePressHandle(invite, rewardObjRoot);
			}
			this.SetRecieveRewardButton(rewardObjRoot, invite, index);
			Transform inviteFriendNumber = this.GetNGUIPart<Transform>(rewardObjRoot.transform, "InviteFriendNumber");
			if (inviteFriendNumber != null)
			{
				// The tier's num is drawn in yellow digit sprites.
				List<string> numberStr = this.GetImageNumberSpriteName(invite.num, false);
				this.ShowImageNumber(inviteFriendNumber.gameObject, numberStr);
			}
		}
	}

	private void SetRewardImagePressHandle(PVZ_inviteClass invite, GameObject rewardObjRoot)
	{
		PVZ_inviteTips rewardTips = this.GetNGUIPart<PVZ_inviteTips>(rewardObjRoot.transform, "RewardImg");
		if (rewardTips != null)
		{
			if (invite.tools != null)
			{
				rewardTips.SetInviteTips(this, invite);
			}
		}
	}

	private void SetMySelfInviteCode()
	{
		// If a code is already known, the code label is shown and the request button hidden;
		// otherwise the button is shown with a click handler that requests a code.
		if (!string.IsNullOrEmpty(game_manager.Player.inviteCode))
		{
			if (this.MyInviteCode != null)
			{
				this.MyInviteCode.SetActive(true);
				this.GetInviteCodeButton.SetActive(false);
				UILabel inviteCodeLabel = this.GetNGUIPart<UILabel>(this.MyInviteCode.transform, "InviteCodeLabel");
				if (inviteCodeLabel != null)
				{
					inviteCodeLabel.text = game_manager.Player.inviteCode;
				}
			}
		}
		else if (this.GetInviteCodeButton != null)
		{
			this.MyInviteCode.SetActive(false);
			this.GetInviteCodeButton.SetActive(true);
			// The handler is assigned with =, not added, so each refresh replaces it instead of
			// stacking handlers.
			UIEventListener.Get(this.GetInviteCodeButton).onClick = delegate(GameObject go)
			{
				if (!this.hasClickRequestInviteCode)
				{
					this.hasClickRequestInviteCode = true;
					this.RequestInviteCode();
				}
			};
		}
	}

	private void SetShareButton()
	{
		Transform shareButton = this.GetNGUIPart<Transform>(base.transform, "ButtonShare");
		game_manager.CheckShowShareButton(shareButton, shareButton, true);
		if (shareButton != null)
		{
			UIEventListener.Get(shareButton.gameObject).onClick = delegate(GameObject go)
			{
				PVZ_windowShareMessage.ShowShareMessageWindow(1, string.Empty);
			};
		}
	}

	private void RequestInviteCode()
	{
		string url = PVZ_networkManager.ServerPath + "/pvz/index.php/invite/code?&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		this.SendRequest(url, "getInviteCode", 210);
	}

	private void SetTotleInviteFriendsCount(int inviteFriendCount)
	{
		if (this.InviteCountRoot != null)
		{
			this.InviteCountRoot.text = inviteFriendCount.ToString();
		}
	}

	/// <summary>
	/// IsReceiveReward 2 shows the claimed sprite and disables the collider so the button takes no
	/// more clicks. A value of 1 shows a claimable button whose click records the button and
	/// requests the claim. Any other value hides the button.
	/// </summary>
	private void SetRecieveRewardButton(GameObject root, PVZ_inviteClass invite, int index)
	{
		UIButton receiveRewardButton = this.GetNGUIPart<UIButton>(root.transform, "GetReward");
		if (receiveRewardButton != null)
		{
			receiveRewardButton.gameObject.SetActive(true);
			if (invite.IsReceiveReward == 2)
			{
				UISprite buttonSprite = receiveRewardButton.GetComponentInChildren<UISprite>();
				if (buttonSprite != null)
				{
					buttonSprite.spriteName = "hasGet";
				}
				receiveRewardButton.collider.enabled = false;
			}
			else if (invite.IsReceiveReward == 1)
			{
				UISprite buttonSprite = receiveRewardButton.GetComponentInChildren<UISprite>();
				if (buttonSprite != null)
				{
					buttonSprite.spriteName = "GetReward";
				}
				// The closure captures this row's button, tier and index, so each row claims its
				// own tier.
				UIEventListener.Get(receiveRewardButton.gameObject).onClick = delegate(GameObject go)
				{
					this.currentReceiveRewardButton = receiveRewardButton;
					this.ReqestGetReward(invite.num, index);
				};
			}
			else
			{
				receiveRewardButton.gameObject.SetActive(false);
			}
		}
	}

	private void ReqestGetReward(int inviteNum, int index)
	{
		string url = PVZ_networkManager.ServerPath + "/pvz/index.php/invite/award?invite_num=" + inviteNum + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		// The row index travels as the node description, so the reply can find the tier in
		// invites.
		this.SendRequest(url, index.ToString(), 200);
	}

	private void SendRequest(string url, string nodeDescribe, int nodeId)
	{
		// The node list is cleared before this node is added, so this request runs alone and
		// without the full-screen loading display.
		PVZ_netNode_ctrl node = PVZ_networkManager.createNetNode(this, nodeDescribe, nodeId, url);
		PVZ_networkManager.setFullScreentLoading(false);
		PVZ_networkManager.CleanNetNodeList();
		PVZ_networkManager.addNetNodeToList(node);
		PVZ_networkManager.beginNetNodeList();
	}

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
	}

	/// <summary>
	/// Returns the named attribute of /root/invite in xmlStr, or null when the XML fails to load,
	/// the element is missing, or it lacks the attribute.
	/// </summary>
	private string GetAttributeFromXmlString(string xmlStr, string attributeName)
	{
		XmlDocument xmlDocument = PVZ_XML_manager.LoadFileFormString(xmlStr);
		if (xmlDocument == null)
		{
			return null;
		}
		XmlElement xmlElement = (XmlElement)xmlDocument.DocumentElement.SelectSingleNode("/root/invite");
		if (xmlElement != null && xmlElement.HasAttribute(attributeName))
		{
			return xmlElement.Attributes[attributeName].Value;
		}
		return null;
	}

	public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
	{
		if (netNode.ID == 100)
		{
			if (!base.checkReturnData(netNode))
			{
				return;
			}
			XmlDocument xmlDocument = PVZ_XML_manager.LoadFileFormString(netNode.netNode.text);
			if (xmlDocument == null)
			{
				return;
			}
			XmlElement xmlElement = (XmlElement)xmlDocument.SelectSingleNode("/root/invite");
			if (xmlElement != null)
			{
				// A code the player already holds is kept; the reply's code is used only when none
				// is set.
				if (string.IsNullOrEmpty(game_manager.Player.inviteCode) && xmlElement.HasAttribute("code"))
				{
					game_manager.Player.inviteCode = xmlElement.GetAttribute("code");
				}
				this.SetMySelfInviteCode();
				if (xmlElement.HasAttribute("num"))
				{
					this.SetTotleInviteFriendsCount(Convert.ToInt32(xmlElement.GetAttribute("num")));
				}
			}
			// Each item element becomes a tier filled by coverAtt, and the new list replaces any
			// earlier one.
			XmlNodeList xmlNodeList = xmlDocument.SelectNodes("/root/invite/item");
			this.invites = new List<PVZ_inviteClass>();
			for (int i = 0; i < xmlNodeList.Count; i++)
			{
				XmlElement element = (XmlElement)xmlNodeList[i];
				PVZ_inviteClass pvz_inviteClass = new PVZ_inviteClass();
				this.invites.Add(pvz_inviteClass);
				PVZ_inviteManager.coverAtt(element, pvz_inviteClass);
			}
			this.AddRewardTemplate(this.invites.Count, this.invites);
		}
		else if (netNode.ID == 210)
		{
			// A reply without a code sets the player's code to null, which shows the request
			// button again; clearing the guard allows another try.
			game_manager.Player.inviteCode = this.GetAttributeFromXmlString(netNode.netNode.text, "code");
			this.hasClickRequestInviteCode = false;
			this.SetMySelfInviteCode();
		}
		else if (netNode.ID == 200 && base.checkReturnData(netNode))
		{
			XmlDocument awardDocument = PVZ_XML_manager.LoadFileFormString(netNode.netNode.text);
			XmlElement inviteElement = (XmlElement)awardDocument.DocumentElement.SelectSingleNode("/root/invite");
			if (inviteElement != null && inviteElement.HasAttribute("status"))
			{
				// Only status 1 counts as a successful claim; any other status leaves the button
				// clickable.
				if (inviteElement.GetAttribute("status") == "1")
				{
					if (this.currentReceiveRewardButton != null)
					{
						UISprite buttonSprite = this.currentReceiveRewardButton.GetComponentInChildren<UISprite>();
						if (buttonSprite != null)
						{
							buttonSprite.spriteName = "hasGet";
						}
						this.currentReceiveRewardButton.collider.enabled = false;
					}
					// description is the row index set in ReqestGetReward.
					this.ShowInviteReward(Convert.ToInt32(netNode.description));
				}
			}
		}
	}

	/// <summary>
	/// Copies every tool of the claimed tier into the battle award window's list, then adds each
	/// tool's amount to the warehouse.
	/// </summary>
	private void ShowInviteReward(int index)
	{
		PVZ_windowbattleAward pvz_windowbattleAward = NGUI_manager.openWindow("PVZ_windowbattleAward", null).GetComponent<PVZ_windowbattleAward>();
		if (pvz_windowbattleAward != null)
		{
			List<json_battle_reward_toolinfo> rewardTools = new List<json_battle_reward_toolinfo>();
			for (int i = 0; i < this.invites[index].tools.Count; i++)
			{
				json_battle_reward_toolinfo rewardTool = new json_battle_reward_toolinfo();
				rewardTool.id = this.invites[index].tools[i].id;
				rewardTool.amount = this.invites[index].tools[i].amount;
				rewardTools.Add(rewardTool);
			}
			pvz_windowbattleAward.awardList_tool = rewardTools;
			pvz_windowbattleAward.lastWindowName = base.name;
		}
		foreach (json_battle_reward_toolinfo rewardTool in pvz_windowbattleAward.awardList_tool)
		{
			pvz_wareHouseManager.addTool((int)PVZ_XML_manager.GetValue(rewardTool.id), (int)PVZ_XML_manager.GetValue(rewardTool.amount));
		}
	}

	public override void DoEvent(object sender, message EventMessage)
	{
		// Acts only when a window-destroy message carries the activeID vipUP, and then shows a
		// banner with localized text.
		if (EventMessage.MessageType == message_type.WIN_DISTROY && EventMessage.activeID == "vipUP")
		{
			game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@IOS_INV_002"));
		}
	}
}

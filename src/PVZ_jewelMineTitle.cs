/*
 * Runs a jewel-mine screen in which the player taps zombies to spend attempts, and the server
 * decides each hit's multiple, reward, death and level-up. A gate-info reply (node 200) sets the
 * counters and progress bars and spawns the gate's zombies one by one through a pooled dig effect.
 * A tap sends a hit request (node 300). Its reply runs a timed chain: effect, gem fall, reward
 * window, then release of the click lock. A level-up chains the pass-gate effect, the reward
 * window and the coming effect into a new gate-info request. All delays run as coroutines on this
 * window, so stopping its coroutines cancels any pending step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SmoothMoves;
using UnityEngine;
using LitJson;

public class PVZ_jewelMineTitle : NGUI_windowBase 
{
	/// <summary>
	/// Resources folder for the PassGate, zombieComing and ZombieDig prefabs; the Baoji and
	/// GemStoneFalling loaders write the same folder out in full.
	/// </summary>
	private const string jewelMineEffectPath = "PVZ/effect/jewelMine/Prefabs/";
	/// <summary>
	/// Set at the end of begin and cleared by the return button; the static ShowImageNumber looks
	/// up digit sprites through it, so digit displays need a registered instance.
	/// </summary>
	public static PVZ_jewelMineTitle Instance;
	public Transform OkButton;
	private UISprite aimTarget;
	private Transform objRoot;
	private Transform oneNumberRoot;
	private Transform twoNumberRoot;
	private Transform  ZombiePositionRoot;
	private Transform leftAttackTimeOneNumRoot;
	private Transform leftAttackTimeTwoNumRoot;
	private UISprite  maxBaojiTimeSprite;
	private UIButton  passGateButton;
	private UISlider largeHpBar;
	private UISlider  smallHpBar;
	private UIButton  addAttackTime;
	private UIButton  returnButton;
	private UIButton helpButton;
	private UIButton  vipButton;
	private Transform gatePercentageRoot;
	private Transform baoJIPercentageRoot;
	/// <summary>
	/// True only while the aim sprite is visible; DoUpdate follows the pointer only while this is
	/// set.
	/// </summary>
	private bool updateAimTarget;
	private PVZ_Json_JewelMineGateInfo jewelMineGateInfo;
	private GameObject pressZombie;
	private  BoneAnimation zombieComing;
	private BoneAnimation[] fallGemStoneAnimation;
	private BoneAnimation[] baoJiAnimation;
	private BoneAnimation passGateAnimation;
	private GameObject zombieDig;
	private GameObject currentBeatZombineRoot;
	/// <summary>
	/// Each spawned zombie root mapped to its index in the gate's zombie list; ShowBeatZombie
	/// changes HP only for roots found here.
	/// </summary>
	private Dictionary<GameObject, int> zombieInfo;
	/// <summary>
	/// This and the two HP maps below are keyed by zombie root and filled when the zombie appears,
	/// 0.6 s after loading, not when its prefab is instantiated.
	/// </summary>
	private Dictionary<GameObject, UISlider> zombieHpBars;
	private Dictionary<GameObject, int> zombieHps;
	private Dictionary<GameObject, int> zombieMaxHps;
	private UISlider baojiProgressBar;
	private UISlider  gateProgressBar;
	private UISprite bossSprite;
	private UISprite[] levelPercentNumbers;
	private UISprite[] baoJiPercentNumbers;
	private PVZ_JewelMineTutorial jewelMineTutorial;
	/// <summary>
	/// Hit counter passed to the tutorial; set to exactly 2 when the gate's helper is "2" and
	/// incremented otherwise.
	/// </summary>
	private int  beatZombieCount;
	/// <summary>
	/// Purchasable attempts left, read from can_buy_count on each gate refresh and lowered locally
	/// by buyBeatTimeCount after a node 400 reply.
	/// </summary>
	private int  canBuyCount;
	/// <summary>
	/// Attempts left on this gate; a click sends a hit request only when this is above zero.
	/// </summary>
	private int  leftAttackTime;
	/// <summary>
	/// Raised when a hit request is sent; while set, clicks on every zombie are ignored.
	/// </summary>
	private bool isHandleBeat;
	/// <summary>
	/// Invite-window hide flag as it was when the screen opened; the return button writes it back.
	/// </summary>
	private bool oldState;
	private List<GameObject> zombieDigList;
	private GameObject zombieDigRoot;
	private string amount;
	[HideInInspector]
	public string vip_tooID;
	/// <summary>
	/// Stays false until the tutorial shows its first step or the gate reports helper "3"; press
	/// and click handlers do nothing before that.
	/// </summary>
	private bool isReady;
	/// <summary>
	/// Number of attempts chosen in the buy dialog, kept so the node 400 reply can subtract it from
	/// canBuyCount.
	/// </summary>
	private int buyBeatTimeCount;
	
	/// <summary>
	/// Returns the first component of type T below root, in GetComponentsInChildren order, whose
	/// GameObject name equals name, or null when none matches.
	/// </summary>
	public T GetNGUIPart<T>( Transform root, string name ) where T:Component
	{
		// A null root falls back to the scene's UIRoot; if no UIRoot exists, root stays null.
		if(root == null)
		{
			UIRoot smPart= GameObject.FindObjectOfType(typeof(UIRoot)) as UIRoot; //保证是根节点调用
			if( smPart != null)
			{
				root = smPart.transform;
			}
		}
		
		// GetComponentsInChildren without an argument skips inactive objects, so a part must be
		// active when it is looked up.
		foreach ( T t in root.GetComponentsInChildren<T>() )
		{
			if(t.name == name)
				return t;
		}
		return null;
	}
	
	private void HideWindowCollider()
	{
		// Runs each time a zombie appears, just before that zombie gets its own BoxCollider.
		Collider windowBoxCollider = transform.GetComponent<BoxCollider>();
		if(windowBoxCollider != null)
		{
			windowBoxCollider.enabled = false;
		}
	}
	 
	protected override void begin()
	{
		// InitObjects must run before Init, because Init wires buttons and hides templates using
		// the references InitObjects fetched.
		base.begin();
		InitObjects();
		Init();
		PVZ_jewelMineTitle.Instance = this;
	}
	
	private void InitObjects()
	{
		// The HP bar and boss sprite templates are found here while still active; Init hides them
		// afterwards, and later they are only cloned.
		aimTarget = GetNGUIPart<UISprite>(transform,"aimTarget");
		game_manager.setBackGround("backGround_09", 2);
		oneNumberRoot = GetNGUIPart<Transform>(transform,"oneNumberRoot");
		leftAttackTimeOneNumRoot = GetNGUIPart<Transform>(transform,"LeftAttackoneNumberRoot");
		leftAttackTimeTwoNumRoot = GetNGUIPart<Transform>(transform,"LeftAttacktwoNumberRoot");
		maxBaojiTimeSprite = GetNGUIPart<UISprite>(transform,"maxBaojiTimeSprite");
		twoNumberRoot = GetNGUIPart<Transform>(transform,"twoNumberRoot");
		passGateButton = GetNGUIPart<UIButton>(transform,"PassReward");
		largeHpBar = GetNGUIPart<UISlider>(transform,"HPBar");
		smallHpBar = GetNGUIPart<UISlider>(transform,"SmallHPBar");
		objRoot = GetNGUIPart<Transform>(transform,"Root");
		addAttackTime = GetNGUIPart<UIButton>(transform,"AddAttackTime");
		returnButton = GetNGUIPart<UIButton>(transform,"ReturnButton");
		helpButton = GetNGUIPart<UIButton>(transform, "HelpButton");
		vipButton = GetNGUIPart<UIButton>(transform, "VipButton");
		ZombiePositionRoot = GetNGUIPart<Transform>(transform, "ZombiePosition");
		baojiProgressBar = GetNGUIPart<UISlider>(transform, "BaojiProgressBar");
		gateProgressBar = GetNGUIPart<UISlider>(transform, "GateProgressBar");
		bossSprite = GetNGUIPart<UISprite>(transform, "BossSprite");
		gatePercentageRoot = GetNGUIPart<Transform>(transform, "gatePercentageRoot");
		baoJIPercentageRoot = GetNGUIPart<Transform>(transform, "baoJIPercentageRoot");
		// Saved so the return button can restore the invite flag, which the reward flow sets to
		// true.
		oldState = PVZ_inviteWindow.IsHideInvite;
	}

	private void Init()
	{
		PrePareNumbers(gatePercentageRoot,baoJIPercentageRoot);
		// Hidden templates that SetHPBar and AddBossSprite clone per zombie; hiding them keeps the
		// originals off screen.
		if(bossSprite != null)
		{
			bossSprite.gameObject.SetActive(false);
		}
		if(smallHpBar != null)
		{
			smallHpBar.gameObject.SetActive(false);
		}
		if(largeHpBar != null)
		{
			largeHpBar.gameObject.SetActive(false);
		}
		if (helpButton != null)
		{
			helpButton.GetComponent<PVZ_JewelMineHelpTips>().SetJewelMineHelpTipParentWindow(this);
		}
		if (addAttackTime != null)
		{
			// The add-attempts button opens the same buy dialog that a click with no attempts left
			// opens.
			UIEventListener.Get(addAttackTime.gameObject).onClick = (GameObject go) =>
			{
				ShowNotEnoughMessage();
			};
		}
		else
		{
			Debug.LogError("the add attack time is null...........");
		}
		if (returnButton != null)
		{
			// Leaving restores the main background and windows, puts the invite flag back and
			// stops every pending waitToPlay timer, so no delayed step runs after the window is
			// hidden.
			UIEventListener.Get(returnButton.gameObject).onClick = (GameObject go) =>
		    {
		        //开启主界面
		        DestroyWhenClose = true;
		        game_manager.setBackGround("backGround_01",1);
		        NGUI_manager.mainWindow.showWindow();
		        NGUI_manager.playerTitle.showWindow();
		        hideWindow();
				PVZ_inviteWindow.IsHideInvite = oldState;
				StopAllCoroutines();
				PVZ_jewelMineTitle.Instance = null;
			};
			
		}
		ShowZombieAimTarget(false);
		InitZombieDigBudAnimation();
	}
	
	private void RequestInfo (string requestApi, int nodeId, string nodeDescribe, string[] parameters, bool isSetFullScreen)
	{
		// Builds the query from the API name plus one par[] pair per non-empty parameter; for
		// requestApi "beat" and parameters {"7"} the query ends in a=beat&par[]=7 followed by the
		// cookie.
		string m_parameterStr = string.Empty;
		if (parameters != null)
		{
			for (int i = 0; i < parameters.Length; i++)
			{
				if (!string.IsNullOrEmpty(parameters[i]))
				{
					m_parameterStr += "&par[]=";
					m_parameterStr += parameters[i];
				}
			}
		}
		string url = PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=zombie&a=" + requestApi + m_parameterStr + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
		PVZ_netNode_ctrl node = PVZ_networkManager.createNetNode(this, nodeDescribe,nodeId, url);
		PVZ_networkManager.setFullScreentLoading(isSetFullScreen);
		// The node list is cleared before this node is added, so any queued nodes are dropped and
		// only this request is started.
		PVZ_networkManager.CleanNetNodeList();
		PVZ_networkManager.addNetNodeToList(node);
		PVZ_networkManager.beginNetNodeList();
	}

	private void PrePareNumbers(Transform levelNumberRoot, Transform baoJiNumberRoot)
	{
		// Both roots are required; with either missing the digit arrays stay null and
		// ShowPercentage does nothing.
		if(levelNumberRoot == null || baoJiNumberRoot == null)
		{
			pvz_monobase.print("PrePareNumbers");
			return;
		}
		if (levelPercentNumbers == null)
		{
			levelPercentNumbers = new UISprite[3];
		}
		if (baoJiPercentNumbers == null)
		{
			baoJiPercentNumbers = new UISprite[3];
		}
		// Each root must hold children named Number1 to Number3 with a UISprite; FindChild also
		// finds inactive children, so hidden digits are still collected.
		for ( int i = 1; i <= 3; i++ )
		{
			levelPercentNumbers[i-1] = levelNumberRoot.FindChild("Number" + i).GetComponent<UISprite>();
		}
		for ( int i = 1; i <= 3; i++ )
		{
			baoJiPercentNumbers[i-1] = baoJiNumberRoot.FindChild("Number" + i).GetComponent<UISprite>();
		}
	}
	
	private void ShowPercentage(int value ,UISprite[] numbers)
	{
		if(numbers != null)
		{
			const float scaleRate = 0.4f;
			// The display holds at most three digits, so values are clamped to 0..100 first.
			value = Mathf.Clamp(value,0,100);
			// Digits come back ones first: 42 gives gate2 then gate4, so numbers[0] receives the
			// ones digit and numbers[1] the tens digit.
			List<string> number = GetImageNumberSpriteName(value, true);
			// The digit count picks how many of the three sprites stay active; for 7 only
			// numbers[0] is shown, for 100 all three.
			if (value < 10)
			{
				numbers[0].spriteName = number[0];
				// MakePixelPerfect resets the sprite to its native size, so the 0.4 scale is
				// applied fresh each time rather than compounding.
				numbers[0].MakePixelPerfect();
				numbers[0].transform.localScale *= scaleRate;
				numbers[1].gameObject.SetActive(false);
				numbers[2].gameObject.SetActive(false);
			}
			else if (value >= 10 && value < 100)
			{
				numbers[0].spriteName = number[0];
				numbers[0].MakePixelPerfect();
				numbers[0].transform.localScale *= scaleRate;
				numbers[1].gameObject.SetActive(true);
				numbers[1].spriteName = number[1];
				numbers[1].MakePixelPerfect();
				numbers[1].transform.localScale *= scaleRate;
				numbers[2].gameObject.SetActive(false);
			}
			else
			{
				numbers[0].spriteName = number[0];
				numbers[0].MakePixelPerfect();
				numbers[0].transform.localScale *= scaleRate;
				numbers[1].gameObject.SetActive(true);
				numbers[1].spriteName = number[1];
				numbers[1].MakePixelPerfect();
				numbers[1].transform.localScale *= scaleRate;
				numbers[2].gameObject.SetActive(true);
				numbers[2].spriteName = number[2];
				numbers[2].MakePixelPerfect();
				numbers[2].transform.localScale *= scaleRate;
			}
		}
	}
	
	public void RequestGetGateInfo(bool isFullScreen)
	{
		// Node id 200; its reply replaces jewelMineGateInfo and respawns the gate's zombies.
		RequestInfo("getinfo", 200, "getGateInfo", null, isFullScreen);
	}
	
	private void RequestBeatZombieInfo(int zombieId)
	{
		// Node id 300; the zombie's server id is the only parameter.
		RequestInfo("beat", 300, "beatZombie", new string[] {zombieId.ToString()}, false);
	}
	
	private void RequestAddBeatCount(int addTimes)
	{
		// Sent only after gate info has loaded and while purchasable attempts remain.
		if (jewelMineGateInfo != null && canBuyCount > 0)
		{
			RequestInfo("addcount", 400, "AddBeatTimes", new string[] {addTimes.ToString()}, false);
		}
	}
	
	private void SetZombieDirection(PVZ_JewelMineZombiesInfo zombiesInfo, GameObject zombieRoot)
	{
		// When dt is "1", the first BoneAnimation's x scale is negated to mirror the zombie.
		if(zombiesInfo.dt == "1")
		{
			BoneAnimation bone = zombieRoot.GetComponentInChildren<BoneAnimation>();
			if(bone != null)
			{
				bone.transform.localScale = new Vector3(-1f * bone.transform.localScale.x, bone.transform.localScale.y, bone.transform.localScale.z);
			}
		}
	}
	
	private void LoadZombine(PVZ_JewelMineZombiesInfo zombiesInfo, int id)
	{
		GameObject zombineRoot = null;
		// The prefab is looked up by pi, as a folder and file of the same name.
		string url = "PVZ/orgabisms/" + zombiesInfo.pi + "/" + zombiesInfo.pi;
		GameObject zombine = Resources.Load(url) as GameObject;
		if(zombine == null)
		{
			// Range with int bounds excludes the upper bound, so the fallback picks a prefab
			// numbered 1 to 19.
			int m_rand = UnityEngine.Random.Range(1, 20);
			zombine = Resources.Load("PVZ/orgabisms/" + m_rand + "/" + m_rand) as GameObject;
		}
		if(zombine != null)
		{
			zombineRoot = UnityEngine.Object.Instantiate(zombine) as GameObject;
			// Frees assets that are no longer referenced once the clone exists.
			Resources.UnloadUnusedAssets();
		}
		if(zombineRoot != null && ZombiePositionRoot != null)
		{
			zombineRoot.SetActive(true);
			PVZ_organisms_ctrl organismsCtrl = zombineRoot.GetComponentInChildren<PVZ_organisms_ctrl>();
			if (organismsCtrl != null)
			{
				organismsCtrl.isIco = true;
			}
			// With the tutorial active, the zombie at index 1 is always placed in slot
			// ZombiePosition0.
			if (jewelMineTutorial != null && id == 1)
			{
				zombiesInfo.pt = "0";
			}
			// The slot is found by name under ZombiePositionRoot; if none matches, the zombie
			// keeps no parent and the dig effect is added with a null parent.
			Transform parent = GetNGUIPart<Transform>(ZombiePositionRoot, "ZombiePosition" + zombiesInfo.pt);
			if(parent != null)
			{
				zombineRoot.transform.parent = parent;
				zombineRoot.transform.localPosition = Vector3.zero;
				zombineRoot.transform.localScale = Vector3.one;
				SetZombieDirection(zombiesInfo,zombineRoot);
			}
			// Kept inactive until the appear animation reveals it 0.6 s later.
			zombineRoot.SetActive(false);
			if(zombieInfo == null)
			{
				zombieInfo = new Dictionary<GameObject, int>();
			}
			BoneAnimation zombieDigAnimation = null;
			if (zombieDig != null)
			{
				zombieDigAnimation = AddZobimeDig(parent);
			}
			// Dictionary.Add throws on a duplicate key; each call instantiates a new root, so keys
			// stay unique.
			zombieInfo.Add(zombineRoot, id);
			// The zombie appears only when a dig animation was obtained; without one, it remains
			// inactive.
			PlayZombieAppearAnimation(zombineRoot, zombiesInfo,zombieDigAnimation);
		}
	}
	
	private void HideZombieDig(GameObject dig)
	{
		// Returning a dig means reparenting it under a shared holder and deactivating it, which
		// makes AddZobimeDig see it as free again.
		lock(zombieDigList)
		{
			if(zombieDigRoot == null)
			{
				// The holder is created on first return and kept under objRoot for the window's
				// lifetime.
				zombieDigRoot = new GameObject("ZombieDigRoot");
				zombieDigRoot.transform.parent = objRoot;
			}
			dig.transform.parent = zombieDigRoot.transform;
			dig.SetActive(false);
		}
	}
	
	private BoneAnimation AddZobimeDig(Transform zombiePosition)
	{
		if(zombieDigList == null)
		{
			Debug.LogError("zombieDigList is null....");
			return null;
		}
		// Any inactive instance is reused; a new one is cloned from the template only when every
		// pooled dig is active.
		GameObject dig = zombieDigList.Find(go=>{return !go.activeSelf;});
		if(dig == null)
		{
			dig = UnityEngine.Object.Instantiate(zombieDig) as GameObject;
			if(dig != null)
			{
				zombieDigList.Add(dig);
			}
		}
		if(dig != null)
		{
			dig.SetActive(true);
			dig.transform.parent = zombiePosition;
			// A z of -2 in the slot's local space sets the dig's depth relative to the zombie at
			// the same slot.
			dig.transform.localPosition = new Vector3(0, 0, -2);
			dig.transform.localScale = Vector3.one;
			return dig.GetComponentInChildren<BoneAnimation>();
		}
		return null;
	}
	
	private void AddBossSprite(Transform zombieRoot, Vector3 center, Vector3 size)
	{
		if(bossSprite != null)
		{
			GameObject go = UnityEngine.Object.Instantiate(bossSprite.gameObject) as GameObject;
			if(go != null)
			{
				go.SetActive(true);
				go.transform.localScale = Vector3.one;
				go.transform.parent = zombieRoot;
				// The badge sits centered on the collider's top edge: a center y of 40 and size y
				// of 120 give a local y of 100.
				go.transform.localPosition = new Vector3(center.x,center.y + size.y/2,0);
				go.GetComponent<UISprite>().MakePixelPerfect();
				// MakePixelPerfect sets native size first, so the badge ends at half its sprite
				// size whatever the parent scale.
				go.transform.localScale *= 0.5f;
			}
		}
	}
	
	private void PlayZombieAppearAnimation(GameObject zombieRoot, PVZ_JewelMineZombiesInfo zombiesInfo, BoneAnimation zombieDigAnimation)
	{
		if(zombieRoot != null && zombieDigAnimation != null)
		{
			//零时挖僵动画
			zombieDigAnimation.Play();
			waitToPlay(1,() =>
			{
				HideZombieDig(zombieDigAnimation.transform.parent.gameObject);
			});
			// The zombie appears at 0.6 s while the dig effect is still playing, and the dig is
			// pooled again at 1 s. The zombie starts 85 units down and tweens up to a point 10
			// units up, both in its slot's local space.
			waitToPlay(0.6f,() =>
			{
				zombieRoot.SetActive(true);
				zombieRoot.transform.localPosition = new Vector3(0,-85,200);
				iTween.MoveTo(zombieRoot,iTween.Hash("position",new Vector3(0,10,200),"time",0.5f,"islocal",true));
				if(zombieMaxHps == null)
				{
					zombieMaxHps = new Dictionary<GameObject, int>();
				}
				if(zombieHps == null)
				{
					zombieHps = new Dictionary<GameObject, int>();
				}
				// hm and hp arrive as strings; Convert.ToInt32 throws on text that is not a
				// number.
				zombieMaxHps.Add(zombieRoot, Convert.ToInt32(zombiesInfo.hm));
				zombieHps.Add(zombieRoot, Convert.ToInt32(zombiesInfo.hp));
				//显示任务的大血条
				if(zombiesInfo.bs == "1")
				{
					SetHPBar(zombieHps[zombieRoot], zombieMaxHps[zombieRoot], zombieRoot.transform,new Vector2(1f,0.8f), false);
				}
				else
				{
					SetHPBar(zombieHps[zombieRoot], zombieMaxHps[zombieRoot], zombieRoot.transform, new Vector2(0.6f,0.6f), false);
				}
				//玩家新手首次挖宝的动画引导
				if (jewelMineTutorial != null)
				{
					// The tutorial path also sets isReady, so taps are accepted from the first
					// zombie that appears.
					jewelMineTutorial.ShowTutorialStep1(zombieRoot.transform,Convert.ToInt16(jewelMineGateInfo.helper));
					isReady = true;
				}
				HideWindowCollider();
				// The collider comes from the zombie's controller when present; otherwise half the
				// skinned mesh bounds are used, so a zombie with neither throws.
				BoxCollider zombieRootCollider = zombieRoot.AddComponent<BoxCollider>();
				PVZ_organisms_ctrl zombieCtrl = zombieRoot.GetComponent<PVZ_organisms_ctrl>();
				if(zombieRootCollider != null)
				{
					if(zombieCtrl != null)
					{
						zombieRootCollider.center = zombieCtrl.colliderCenter;
						zombieRootCollider.size = zombieCtrl.colliderSide;
					}
					else
					{
						Bounds zombiesBounds = zombieRoot.GetComponentInChildren<SkinnedMeshRenderer>().localBounds;
						zombieRootCollider.size = zombiesBounds.size * 0.5f;
						zombieRootCollider.center = 0.5f * zombiesBounds.center;
					}
					if(zombiesInfo.bs == "1")
					{
						AddBossSprite(zombieRoot.transform, zombieRootCollider.center, zombieRootCollider.size);
					}
				}
				// Pressing shows the aim only while no hit is in progress; releasing always hides
				// it.
				UIEventListener.Get(zombieRoot).onPress = (go,isPress) =>
				{
					if(!isReady)
					{
						return;
					}
					pressZombie = go;
					if(isPress)
					{
						if(currentBeatZombineRoot == null)
						{
							ShowZombieAimTarget(isPress);
						}
					}
					else 
					{
						ShowZombieAimTarget(isPress);
					}
				};

				// A click sends a hit only when no zombie is being hit, no reply is pending and
				// attempts remain; with none left, the buy dialog opens instead.
				UIEventListener.Get(zombieRoot).onClick = (go) =>
				{
					if(currentBeatZombineRoot != null || !isReady)
					{
						return;
					}
					if(jewelMineGateInfo != null)
					{
						if(isHandleBeat)
						{
							return;
						}
						if(leftAttackTime > 0)
						{
							isHandleBeat = true;
							currentBeatZombineRoot = zombieRoot;
							if(jewelMineTutorial != null)
							{
								PVZ_JewelMineZombieBeatInfo beatZombieInfo = null;
								// The tutorial is told the ordinal of this hit before the request
								// goes out.
								if (jewelMineGateInfo.helper == "2")
                        		{
                            		beatZombieCount = 2;
                        		}
                        		else
                        		{
                            		beatZombieCount++;
                        		}
								jewelMineTutorial.BeatZombie(beatZombieCount,out beatZombieInfo);
							}
							// The lock and currentBeatZombineRoot stay set until the reply chain
							// or a failed reply clears them.
							RequestBeatZombieInfo(Convert.ToInt32(zombiesInfo.id));
						}
						else
						{
							ShowNotEnoughMessage();
						}
					}
					else 
					{
						currentBeatZombineRoot = null;
					}
				};
			});
		}
	}

	public string GetInfoBuyChallegeTimeForBeatZombie(int countNow)
	{
		// Each attempt costs 10 of the money shown: countNow 3 gives a cost of 30 and a count of
		// 3.
		return GetHintMessage(countNow*10, countNow);
	}

	private string GetHintMessage(int moneyCount, int numberCount)
	{
		string moneyCountText = PVZ_XML_manager.getLanguageByName("@JewelMine_moneyTag",moneyCount.ToString(), null,null,null,null);
		string numberTagCountText = PVZ_XML_manager.getLanguageByName("@JewelMine_numberTag",numberCount.ToString(), null,null,null,null);
        // Both values are wrapped in NGUI color tags, so they are drawn in one color and the text
        // after them switches back to another.
        moneyCountText = "[ff0000]" + moneyCountText + "[3f3f3f]";
		numberTagCountText = "[ff0000]" + numberTagCountText + "[3f3f3f]";
		return PVZ_XML_manager.getLanguageByName("@JewelMine_NotEnoughAttackCount", moneyCountText, numberTagCountText,null,null,null);
	}

	private void ShowNotEnoughMessage()
	{
		// Zero purchasable attempts shows a banner; a negative count does nothing.
		if(canBuyCount > 0)
		{
			//消耗10元宝可以多挖一次
			GameObject winObj = NGUI_manager.openWindow("PVZ_Window_msgItemOption", fatherWindow);
			PVZ_Window_msgItemOption msgWin = winObj.GetComponent<PVZ_Window_msgItemOption>();
			if(msgWin != null)
			{
				msgWin.SetFatherWindow(this);
				// The dialog opens at a single attempt costing 10, matching GetHintMessage(10, 1).
				msgWin.initPanle(GetHintMessage(10, 1), null, canBuyCount, 0, 1, Resources.Load("PVZ/texture/org_ico/128") as Texture2D, "JewleMineBeatZombie");
				msgWin.text_var_name = "NotEnoughMoneyForBeatZombie";
				UIButton sureButton = GetNGUIPart<UIButton>(msgWin.transform, "Button_sure");
				if (sureButton != null)
				{
					UIEventListener.Get(sureButton.gameObject).onClick = (go)=>
					{
						// The chosen count is saved before the request, so the node 400 reply can
						// subtract it from canBuyCount.
						buyBeatTimeCount = msgWin.countNow;
						RequestAddBeatCount(msgWin.countNow);
					};
				}
				if(msgWin.Add_count != null && msgWin.messageboxlabel != null)
				{
					UIEventListener.Get(msgWin.Add_count.gameObject).onClick = (go)=>
					{
						// Both stepper buttons rebuild the hint from the dialog's current
						// countNow, so the shown cost follows the chosen count.
						msgWin.messageboxlabel.text = GetInfoBuyChallegeTimeForBeatZombie(msgWin.countNow);
					};
				}
				if(msgWin.reduction_count != null && msgWin.messageboxlabel != null)
				{
					UIEventListener.Get(msgWin.reduction_count.gameObject).onClick = (go)=>
					{
						msgWin.messageboxlabel.text = GetInfoBuyChallegeTimeForBeatZombie(msgWin.countNow);
					};
				}
			}
		}
		else if(canBuyCount == 0)
		{
			game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@JewelMine_buyCountNotEnough"));
		}
	}
	
	private void BeatZombieHandle(PVZ_JewelMineZombieBeatInfo zombieBeatInfo)
	{
		if(zombieBeatInfo == null)
		{
			return;
		}
		ShowBeatZombie(zombieBeatInfo);
		// The attempt decrement, the effects and the reward chain run only while a zombie is being
		// hit and attempts remain.
		if(currentBeatZombineRoot != null && leftAttackTime > 0)
		{
			leftAttackTime--;
			SetLeftAttackTime(leftAttackTime);
			//暴击
			int level = Convert.ToInt32(zombieBeatInfo.multiple);
			int animationIndex = GetAnimationIndex(level);
			PlayBaojiAnimation(animationIndex, level, currentBeatZombineRoot.transform);
			// Multiple 1 holds its effect 0.8 s and others 1.5 s; with the 1.2 s gem fall and 1 s
			// recovery, the next hit opens after 3.0 s or 3.7 s.
			float waitTime = 1.5f;
			if(animationIndex == 0)
			{
				waitTime = 0.8f;
			}	
			waitToPlay(waitTime,()=>
			{
				// Effects are hidden by zero scale rather than deactivation; PlayBaojiAnimation
				// sets the scale back to one on reuse.
				baoJiAnimation[animationIndex].transform.localScale = Vector3.zero;
				//掉落宝石
				PlayGemStoneFallingAnimation(animationIndex, level, currentBeatZombineRoot.transform);
				waitToPlay(1.2f,()=>
				{
					fallGemStoneAnimation[animationIndex].transform.localScale = Vector3.zero;
					//奖励
					PVZ_inviteWindow.IsHideInvite = true;
					ShowBeatZombieReward(zombieBeatInfo.beat_reward,zombieBeatInfo);
					// The zombie is destroyed only when the reply says is_death "1"; its entries
					// in the HP maps are left in place.
					if(zombieBeatInfo.is_death == "1")
					{
						UnityEngine.Object.Destroy(currentBeatZombineRoot);
					}
					DelayToRecoverBeatZombie();
				});
			});
		}
	}
	
	/// <summary>
	/// isHandleBeat is cleared here, one second after the reward opens, or at once when the hit
	/// reply does not parse. Until then, clicks on any zombie are ignored.
	/// </summary>
	private void DelayToRecoverBeatZombie()
	{
		waitToPlay(1.0f,()=>
		{
			isHandleBeat = false;
			currentBeatZombineRoot = null;
			PVZ_inviteWindow.IsHideInvite = true;
		});
	}
	
	private void SetRewardWindowCloseEvent(PVZ_windowbattleAward awardWindow, PVZ_JewelMineZombieBeatInfo zombieBeatInfo)
	{
		if(awardWindow.sure != null)
		{
			// Everything that follows a reward runs when its confirm button is clicked, not when
			// the window opens.
			UIEventListener.Get(awardWindow.sure.gameObject).onClick = (obj) =>
			{
				//当关卡挖掘次数用完，弹出添加挖掘次数界面
				if(leftAttackTime == 0)
				{
					ShowNotEnoughMessage();
				}
				// probability and rate are percentages from the hit reply; both bars tween from
				// their current value over 1 s.
				SetCurrentBaojiProbability(Convert.ToInt16(zombieBeatInfo.probability),true);
				SetCurrentLevelRate(Convert.ToInt16(zombieBeatInfo.rate),true);
				if(jewelMineTutorial != null && awardWindow.sure != null && OkButton != null)
				{
					jewelMineTutorial.ShowTutorialStep3(OkButton,beatZombieCount);
				}
				// A level-up plays the pass-gate effect 1 s later, labeled with the level from the
				// gate info loaded before this hit.
				if(zombieBeatInfo.is_up == "1")
				{
					//升级
					waitToPlay(1.0f,()=>
					{
						PlayPassGateAnimation(zombieBeatInfo.up_reward, Convert.ToInt32(jewelMineGateInfo.level));
					});
				}
			};
		}	
	}
	//上交宝石后的奖励
	private void ShowBeatZombieReward(List<PVZ_JewelMineRewardInfo> beatZombieRewardList, PVZ_JewelMineZombieBeatInfo zombieBeatInfo)
	{
		GameObject awardObj = NGUI_manager.openWindow("PVZ_windowbattleAward", null);
		if(awardObj != null)
		{
			PVZ_windowbattleAward awardWindow = awardObj.GetComponent<PVZ_windowbattleAward>();
			if(awardWindow != null)
			{
				SetRewardWindowCloseEvent(awardWindow, zombieBeatInfo);
				awardWindow.lastWindowName = name;
				awardWindow.SetFatherWindow(this);
				List<json_battle_reward_toolinfo> rewardToolList = new List<json_battle_reward_toolinfo>();
				// Each reward is added to the warehouse as the window is built, so the inventory
				// changes even if the window is never confirmed.
				foreach( PVZ_JewelMineRewardInfo rewardInfo in beatZombieRewardList)
				{
					json_battle_reward_toolinfo rewardTool = new json_battle_reward_toolinfo();
					rewardTool.id = rewardInfo.id.ToString();
					rewardTool.amount = rewardInfo.amount ;
					rewardToolList.Add(rewardTool);
					//增加工具
					pvz_wareHouseManager.addTool(Convert.ToInt32(rewardInfo.id), Convert.ToInt32(rewardInfo.amount));
				}
				awardWindow.awardList_tool = rewardToolList;
				if (jewelMineTutorial != null && awardWindow != null)
				{
					jewelMineTutorial.ShowTutorialStep2(null);
				}
			}
		}
	}
	
	private void PlayPassGateAnimation(List<PVZ_JewelMineRewardInfo> passGateRewardList, int currentlevel)
	{
		//播放通关动画
		if(passGateAnimation == null)
		{
			
			GameObject effect = Resources.Load(jewelMineEffectPath + "PassGate") as GameObject;
			if(effect != null)
			{
				GameObject go = UnityEngine.Object.Instantiate(effect) as GameObject;
				if(go != null)
				{
					go.transform.parent = objRoot;
					go.transform.localPosition = Vector3.zero;
					go.transform.localScale = Vector3.one;
					passGateAnimation = go.GetComponentInChildren<BoneAnimation>();
					if(passGateAnimation != null)
					{
						passGateAnimation.playAutomatically = false;
					}
				}
			}
		}
		if(passGateAnimation != null)
		{
			passGateAnimation.renderer.enabled = true;
			passGateAnimation.Play();
			OpenPassGateRewardWindow(currentlevel, passGateRewardList);
		}
	}
	
	private void OpenPassGateRewardWindow(int currentlevel, List<PVZ_JewelMineRewardInfo> passGateRewardList)
	{
		//通关奖励
		waitToPlay(1.2f,()=>
		{
			passGateAnimation.renderer.enabled = false;
			GameObject passGateWinOption = NGUI_manager.openWindow("PVZ_JewelPassGatewindow",null);
			if(passGateWinOption != null)
			{
				PVZ_JewelPassGateWindow passGateWindow = passGateWinOption.GetComponent<PVZ_JewelPassGateWindow>();
				if(passGateWindow != null)
				{
					passGateWindow.transform.localScale = Vector3.one;
					passGateWindow.SetAwardInfo(currentlevel,passGateRewardList);
					passGateWindow.SetFatherWindow(this);
					if(passGateWindow.CloseButton != null)
					{
						// Closing the reward window waits 1 s, plays the zombie-coming effect, and
						// that effect requests the next gate's info.
						UIEventListener.Get(passGateWindow.CloseButton.gameObject).onClick = (obj) =>
						{
							passGateWindow.DestroyWhenClose = true;
							passGateWindow.hideWindow();
							waitToPlay(1,()=>
							{
								PlayNextZombiesComingAnimation();
							});
						};
					}
				}
			}
		});
	}
	
	private void PlayNextZombiesComingAnimation()
	{
		// Loaded once; it assumes the prefab holds a BoneAnimation.
		if (zombieComing == null)
		{
			GameObject comingEffect = Resources.Load(jewelMineEffectPath + "zombieComing") as GameObject; 
			if (comingEffect != null)
			{
				GameObject go = UnityEngine.Object.Instantiate(comingEffect) as GameObject;
				if (go != null)
				{
					go.transform.parent = objRoot;
					go.transform.localScale = Vector3.one;
					go.transform.localPosition = Vector3.zero;
					zombieComing = go.GetComponentInChildren<BoneAnimation>();
					zombieComing.playAutomatically = false;
					zombieComing.renderer.enabled = false;
				}
			}
		}
		if (zombieComing != null)
		{
			zombieComing.renderer.enabled = true;
			zombieComing.Play();
			waitToPlay(1, () => 
			{
				zombieComing.renderer.enabled = false;
				//切换到下一关
				RequestGetGateInfo(false);
			});
		}
	}
	
	private void ShowBeatZombie(PVZ_JewelMineZombieBeatInfo beatZombieInfor)
	{
		// The attempt display first shows leftAttackTime + 3 when is_first is 1, or 1 otherwise;
		// BeatZombieHandle then decrements and redraws it.
		if(Convert.ToInt32(beatZombieInfor.is_first) == 1)
		{
			SetLeftAttackTime(leftAttackTime + 3);
		}
		else 
		{
			SetLeftAttackTime(1);
		}
		// HP drops by one per hit and never below zero, and only for a root registered in
		// zombieInfo.
		if(jewelMineGateInfo != null && zombieInfo != null && zombieInfo.ContainsKey(currentBeatZombineRoot) )
		{
				if( zombieHps.ContainsKey(currentBeatZombineRoot) && zombieHps[currentBeatZombineRoot] > 0)
				{
					zombieHps[currentBeatZombineRoot]--;
				}
				// In update mode SetHPBar tweens from HP + 1 to the current HP, so it depends on
				// the decrement above.
				SetHPBar(zombieHps[currentBeatZombineRoot], zombieMaxHps[currentBeatZombineRoot], currentBeatZombineRoot.transform,Vector2.one, true);
		}
	}
	
	private void waitToPlay(float timeLength, BoneAnimationFinishEvent onfinishAnimation)
	{
		// Every delay runs as a coroutine on this component, so StopAllCoroutines or deactivating
		// the window cancels it.
		StartCoroutine(waitToDo(timeLength, onfinishAnimation));
	}
	
	IEnumerator waitToDo(float timeLength,  BoneAnimationFinishEvent onfinishAnimation)
	{
		yield return new WaitForSeconds(timeLength);
		if(onfinishAnimation != null)
			onfinishAnimation();
	}
	
	private int GetAnimationIndex(int level)
	{
		// Any multiple other than 1, 2, 4 or 8 maps to slot 0.
		int index = 0;
		switch(level)
		{
			case 1:
			index = 0;
			break;
			case 2:
			index = 1;
			break;
			case 4:
			index = 2;
			break;
			case 8:
			index = 3;
			break;
		}
		return index;
	}
	
	private void PlayBaojiAnimation(int index, int level, Transform playPlace)
	{
		if(baoJiAnimation == null)
		{
			baoJiAnimation = new BoneAnimation[4];
		}
		// The slot is cached by index, but the prefab name uses the multiple; an unmapped multiple
		// loads Baoji plus that number only when slot 0 is still empty, and otherwise reuses slot
		// 0.
		if(baoJiAnimation[index] == null)
		{
			string baoJiResource = "PVZ/effect/jewelMine/Prefabs/Baoji" + level;
			GameObject baoJiPrefab = Resources.Load(baoJiResource) as GameObject;
			if(baoJiPrefab != null)
			{
				GameObject baoJiEffectObject = UnityEngine.Object.Instantiate(baoJiPrefab) as GameObject;
				if(baoJiEffectObject != null)
				{
					BoneAnimation effect = baoJiEffectObject.GetComponentInChildren<BoneAnimation>();
					effect.playAutomatically = false;
					effect.animation.wrapMode = WrapMode.Once;
					baoJiAnimation[index] = effect;
				}
			}
		}
		if(baoJiAnimation[index] != null)
		{
			// The effect's parent is moved under the hit zombie, so the effect follows that zombie
			// and is destroyed with it on is_death.
			baoJiAnimation[index].transform.parent.parent = playPlace;
			baoJiAnimation[index].transform.parent.localScale = Vector3.one ;
			// The vertical offset depends on the multiple, and a z of -500 sets the effect's depth
			// relative to the zombie.
			switch(level)
			{
			case 1:
				baoJiAnimation[index].transform.parent.localPosition = new Vector3(0,100,-500);
				break;
			case 2:
				baoJiAnimation[index].transform.parent.localPosition = new Vector3(0,0,-500);
				break;
			case 4:
				baoJiAnimation[index].transform.parent.localPosition = new Vector3(0,-50,-500);
				break;
			case 8:
				baoJiAnimation[index].transform.parent.localPosition = new Vector3(0,130,-500);
				break;
			}
			baoJiAnimation[index].transform.localScale = Vector3.one;
			baoJiAnimation[index].Play();
		}
	}
	
	private void PlayGemStoneFallingAnimation(int index, int level, Transform fallingPlace)
	{
		if(fallGemStoneAnimation == null)
		{
			fallGemStoneAnimation = new BoneAnimation[4];
		}
		if(fallGemStoneAnimation[index] == null)
		{
			string gemStoneFallingResource = "PVZ/effect/jewelMine/Prefabs/GemStoneFalling" + level;
			GameObject gemStoneFallingPrefab = Resources.Load(gemStoneFallingResource) as GameObject;
			if(gemStoneFallingPrefab != null)
			{
				GameObject gemStoneFallingEffectObject = UnityEngine.Object.Instantiate(gemStoneFallingPrefab) as GameObject;
				if(gemStoneFallingEffectObject != null)
				{
					BoneAnimation gemStoneEffect = gemStoneFallingEffectObject.GetComponentInChildren<BoneAnimation>();
					gemStoneEffect.playAutomatically = false;
					gemStoneEffect.animation.wrapMode = WrapMode.Once;
					fallGemStoneAnimation[index] = gemStoneEffect;
				}
			}
		}
		if(fallGemStoneAnimation[index] != null)
		{
			fallGemStoneAnimation[index].transform.parent.parent = fallingPlace;
			// The gem effect's parent is scaled by 3 and placed 50 units up on the hit zombie.
			fallGemStoneAnimation[index].transform.parent.localScale = Vector3.one * 3 ;
			fallGemStoneAnimation[index].transform.parent.localPosition = new Vector3(0,50,-500);
			fallGemStoneAnimation[index].transform.localScale = Vector3.one;
			fallGemStoneAnimation[index].Play();
		}
	}
	
	public override void DoEvent(System.Object sender, message EventMessage) 
	{
		base.DoEvent(sender, EventMessage);
	}
	
	protected override void DoUpdate()
	{
		base.DoUpdate();
		// While the aim is shown, a ray from the UI camera under the pointer must keep hitting the
		// pressed zombie; hitting anything else, or nothing, hides the aim.
		if(updateAimTarget && aimTarget != null && pressZombie != null)
		{
			RaycastHit hit;
			Ray ray = UICamera.currentCamera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit))
			{
				if(hit.collider.gameObject != pressZombie)
				{
					ShowZombieAimTarget(false);
					pressZombie = null;
				}
			}
			else 
			{
				ShowZombieAimTarget(false);
				pressZombie = null;
			}
			// The world point is converted, then local z is set to 0 so the aim stays on the
			// window's plane.
			aimTarget.transform.position = UICamera.currentCamera.ScreenToWorldPoint(Input.mousePosition);
			aimTarget.transform.localPosition = new Vector3(aimTarget.transform.localPosition.x,aimTarget.transform.localPosition.y,0);
		}
	}
	
	private void ShowZombieAimTarget(bool isVisible)
	{
		if(aimTarget != null)
		{
			// Visibility is done with alpha, so the aim sprite stays active and can still be found
			// and moved.
			if(isVisible)
			{
				updateAimTarget = true;
				aimTarget.GetComponent<UISprite>().alpha = 1;
			}
			else 
			{
				updateAimTarget = false;
				pressZombie = null;
				aimTarget.GetComponent<UISprite>().alpha = 0;
			}
		}
	}

	private void SetHPBar(int currentHp, int maxHp, Transform hpBarParentTransform, Vector2 sizeRate, bool isUpdate)
	{
		// Creation mode clones a bar onto a new zombie; update mode only tweens the bar of
		// currentBeatZombineRoot.
		if(!isUpdate)
		{
			if (hpBarParentTransform != null)
			{
				GameObject hpBar = null;
				// A max HP of 1 gets the small bar, above 1 the large one, and 0 or less gets no
				// bar.
				if (maxHp == 1 && smallHpBar != null)
				{
					hpBar = UnityEngine.Object.Instantiate(smallHpBar.gameObject) as GameObject;
				}
				else if (maxHp > 1 && largeHpBar != null)
				{
					hpBar = UnityEngine.Object.Instantiate(largeHpBar.gameObject) as GameObject;
				}
				if(hpBar != null)
				{
					hpBar.SetActive(true);
					hpBar.transform.parent = hpBarParentTransform;
					hpBar.transform.localPosition = -250f * Vector3.forward;
					hpBar.transform.localScale = Vector3.one * 0.7f;
					// The bar is 0.7 times the size rate: a boss ends at 0.7 by 0.56, others at
					// 0.42 by 0.42.
					hpBar.transform.localScale = new Vector3(hpBar.transform.localScale.x * sizeRate.x, hpBar.transform.localScale.y * sizeRate.y, 1f );
					UISlider slider = hpBar.GetComponentInChildren<UISlider>();
					if (slider != null)
					{
						if (zombieHpBars == null)
						{
							zombieHpBars = new Dictionary<GameObject, UISlider>();

						}
						// Keyed by zombie root; ChangeHpScrollBar reads this entry while the HP
						// tween runs.
						zombieHpBars.Add(hpBarParentTransform.gameObject, slider);
						slider.sliderValue = currentHp * 1.0f / maxHp;
					}
				}
			}
		}
		else
		{
			// With HP 2 of 5 after the hit, the bar tweens from 0.6 to 0.4 over one second.
			float hpRateFrom = (zombieHps[hpBarParentTransform.gameObject] + 1) * 1.0f / zombieMaxHps[hpBarParentTransform.gameObject];
			float hpRateTo = zombieHps[hpBarParentTransform.gameObject] * 1.0f / zombieMaxHps[hpBarParentTransform.gameObject];
			// iTween calls onupdate and oncomplete by method name on this GameObject, so renaming
			// ChangeHpScrollBar or OnFinishChangeHp stops these callbacks.
			iTween.ValueTo(gameObject,iTween.Hash("from",hpRateFrom,"to",hpRateTo,"onupdate", "ChangeHpScrollBar","time",1f, "oncomplete","OnFinishChangeHp"));
		}

	}

	private void OnFinishChangeHp()
	{
	}

	private void ChangeHpScrollBar(float value)
	{
		// Reads currentBeatZombineRoot on each tween step, which stays set for the whole second
		// since recovery comes later.
		zombieHpBars[currentBeatZombineRoot].sliderValue = value;
	}

	private void UpdateBaoJiSliderValue(float value)
	{
		if(baojiProgressBar != null)
		{
			baojiProgressBar.sliderValue = value;
		}	
		// Called by name from the tween in SetCurrentBaojiProbability; a slider value of 0.426
		// shows 43.
		ShowPercentage(Mathf.RoundToInt(value * 100), baoJiPercentNumbers);
	}
	
	private void SetCurrentBaojiProbability(int currentValue, bool isUpdate)
	{
		if(baojiProgressBar != null)
		{
			if(isUpdate)
			{
				// Values are percentages, so 35 becomes a slider target of 0.35.
				iTween.ValueTo(gameObject,iTween.Hash("from",baojiProgressBar.sliderValue, "to",currentValue * 0.01f,"onupdate", "UpdateBaoJiSliderValue","time",1f));
			}
			else 
			{
				ShowPercentage(currentValue, baoJiPercentNumbers);
				baojiProgressBar.sliderValue = currentValue * 0.01f;
			}
		}
	}
	
	private void UpdateLevelRateValue(float value)
	{
		if(gateProgressBar != null)
		{
			gateProgressBar.sliderValue = value;
		}
		ShowPercentage(Mathf.RoundToInt(value * 100), levelPercentNumbers);
	}
	
	private void SetCurrentLevelRate(int currentValue, bool isUpdate)
	{
		if(gateProgressBar != null)
		{
			if(isUpdate)
			{
				iTween.ValueTo(gameObject,iTween.Hash("from",gateProgressBar.sliderValue, "to",currentValue * 0.01f,"onupdate", "UpdateLevelRateValue","time",1f));
			}
			else 
			{
				ShowPercentage(currentValue, levelPercentNumbers);
				gateProgressBar.sliderValue = currentValue * 0.01f;
			}
		}
	}
	
	private void SetVipButton()
	{
		// A max_multiple of "8" hides the VIP button; otherwise each gate refresh replaces its
		// click handler.
		if(jewelMineGateInfo.max_multiple == "8")
		{
			if (vipButton != null)
			{
				vipButton.gameObject.SetActive(false);
			}
		}
		else 
		{
			if (vipButton != null)
			{
				UIEventListener.Get(vipButton.gameObject).onClick = (go) =>
				{
					GameObject vipRewardWindowObj = NGUI_manager.openWindow("PVZ_JewelMineVipRewardWindow", null);
					if (vipRewardWindowObj != null)
					{
						PVZ_JewelMineVipWindow vipRewardWindow = vipRewardWindowObj.GetComponent<PVZ_JewelMineVipWindow>();
						if (vipRewardWindow != null)
						{
							vipRewardWindow.SetFatherWindow(this);
							vipRewardWindow.lastWindow = this;
							string vipTextTag = string.Empty;
							int vipState = 1;
							// An expiry time before the current timestamp gives state 1 with the
							// open label; any other gives state 2 with the continue label.
							if(game_manager.Player._VipTime - game_manager.GetTimeStamp() < 0)
							{
								vipState = 1;
								vipTextTag = PVZ_XML_manager.getLanguageByName("@JewelMineOpenVipTag");
							}
							else
							{
								vipState = 2;
								vipTextTag = PVZ_XML_manager.getLanguageByName("@JewelMineContinueVipTag");
							}
							vipRewardWindow.SetButtonName(vipTextTag, vipState);
						}
					}
				};
			}
		}
	}
	
	public static void SetGateNumber(GameObject oneNumberParent, GameObject twoNumberParent, int gateNumber, float sizeRatio,bool isGateNum,bool isShowZero = true)
	{
		// Zero hides both digit groups only when isShowZero is false.
		if (gateNumber == 0 && !isShowZero)
		{
			oneNumberParent.SetActive(false);
			twoNumberParent.SetActive(false);
			return;
		}
		
		List<string> digitSpriteNames = GetImageNumberSpriteName(gateNumber,isGateNum);
		if(digitSpriteNames != null)
		{
			// Two- and three-digit values go to twoNumberParent; a single digit goes to
			// oneNumberParent, and the other group is hidden.
			if(digitSpriteNames.Count > 1)
			{
				ShowImageNumber(twoNumberParent, oneNumberParent, digitSpriteNames, sizeRatio);
			}
			else
			{
				ShowImageNumber(oneNumberParent, twoNumberParent, digitSpriteNames, sizeRatio);
			}
		}
	}
	
	private void SetLeftAttackTime(int leftTime)
	{
		// The second root is checked through UnityEngine.Object's implicit bool conversion, which
		// also treats a destroyed object as missing.
		if(leftAttackTimeOneNumRoot != null && leftAttackTimeTwoNumRoot)
		{
			// Attempts use n digit sprites at 0.7 scale, and zero is shown.
			SetGateNumber(leftAttackTimeOneNumRoot.gameObject, leftAttackTimeTwoNumRoot.gameObject, leftTime, 0.7f, false, true);
		}
	}
	
	private void SetMaxBaoJiCount(int baoJiCount)
	{
		if(maxBaojiTimeSprite != null)
		{
			// Builds the sprite name from the count: a count of 4 selects sprite y4.
			maxBaojiTimeSprite.spriteName = "y" + baoJiCount.ToString();
		}
	}
	
	private void SetPassGateRewardTips(PVZ_Json_JewelMineGateInfo jewelMineGateInfo)
	{
		if(passGateButton != null)
		{
			PVZ_JewelMinePassGateRewardTips passGateRewardTips = passGateButton.gameObject.GetComponent<PVZ_JewelMinePassGateRewardTips>();
			// The tips component is added on first use and reused on later gate refreshes.
			if(passGateRewardTips == null)
			{
				passGateRewardTips = passGateButton.gameObject.AddComponent<PVZ_JewelMinePassGateRewardTips>();
			}
			if(passGateRewardTips != null)
			{
				passGateRewardTips.SetJewelMinePassGateRewardTips(this, jewelMineGateInfo.level_reward);
			}
		}
	}

	private void InitZombieDigBudAnimation()
	{
		// The dig template is created once, hidden, and stored as the first pool entry, so the
		// first zombie reuses it.
		if(zombieDig == null)
		{
			GameObject digPre = Resources.Load(jewelMineEffectPath + "ZombieDig") as GameObject;
			if(digPre != null)
			{
				zombieDig = UnityEngine.Object.Instantiate(digPre) as GameObject;
				if(zombieDig != null)
				{
					zombieDig.transform.parent = objRoot;
					zombieDig.transform.localScale = Vector3.one;
					BoneAnimation zombieDigAnimation = zombieDig.GetComponentInChildren<BoneAnimation>();
					if(zombieDigAnimation !=null)
					{
						zombieDigAnimation.playAutomatically = false;
						zombieDig.SetActive(false);
					}
					else 
					{
						pvz_monobase.print("zombieDig bone is null.....");
					}
				}
				zombieDigList = new List<GameObject>();
				zombieDigList.Add(zombieDig);
			}
			else 
			{
				pvz_monobase.print("zombie dig is null...");
			}
		}
	}
	
	private void AddNewPlayerTutourail()
	{
		// A helper of "3" means no tutorial and enables clicks at once; any other value keeps one
		// tutorial object across refreshes.
		if(jewelMineGateInfo.helper != "3")
		{
			if(jewelMineTutorial == null)
			{
				jewelMineTutorial = new PVZ_JewelMineTutorial();
			}
		}
		else 
		{
			jewelMineTutorial = null;
			isReady = true;
		}
	}
	
	private void SetJewelMineGateInfor()
	{
		if(oneNumberRoot == null || twoNumberRoot == null)
		{
			return;
		}
		if(jewelMineGateInfo != null)
		{
			AddNewPlayerTutourail();
			// Each gate reply overwrites the attempt and purchase counts with the server's values.
			leftAttackTime = Convert.ToInt32(jewelMineGateInfo.count);
			canBuyCount = Convert.ToInt32(jewelMineGateInfo.can_buy_count);
			SetVipButton();
			SetCurrentBaojiProbability(Convert.ToInt16(jewelMineGateInfo.probability),false);
			SetCurrentLevelRate(Convert.ToInt16(jewelMineGateInfo.rate),false);
			SetGateNumber(oneNumberRoot.gameObject, twoNumberRoot.gameObject,Convert.ToInt32(jewelMineGateInfo.level),1,true);
			SetLeftAttackTime(leftAttackTime);
			SetMaxBaoJiCount(Convert.ToInt32(jewelMineGateInfo.max_multiple));
			SetPassGateRewardTips(jewelMineGateInfo);
			// Every zombie in the reply is scheduled; earlier spawned zombies are not removed
			// here.
			for(int index = 0; index < jewelMineGateInfo.zombies.Count; index++)
			{
				DelayToLoadZombie(index);
			}
		}
	}
	
	private void DelayToLoadZombie(int index)
	{
		// Zombie n loads after 0.5 × n seconds: three zombies load at 0, 0.5 and 1 s. The list is
		// read when the delay ends.
		StartCoroutine(waitToDo((0.5f) * index, ()=>{LoadZombine(jewelMineGateInfo.zombies[index], index);}));

	}
	
	private static List<string> GetImageNumberSpriteName(int num, bool isGateNumber)
    {
        List<string> numberSprite = new List<string>();
		// Values above 999 are capped, so the result has at most three digits.
		if(num > 999)
		{
			num = 999;
		}
        if (num == 0)
        {
            if (isGateNumber)
            {
                numberSprite.Add("gate0");
            }
            else
            {
                numberSprite.Add("n0");
            }
            return numberSprite;
        }
        // Digits are emitted ones first: 305 with gate sprites gives gate5, gate0, gate3.
        while (num != 0)
        {
            int last = num % 10;
            if (isGateNumber)
            {
                numberSprite.Add("gate" + last.ToString());
            }
            else
            {
                numberSprite.Add("n" + last.ToString());
            }
            num = num / 10;
        }
        return numberSprite;
    }
	
	private static void ShowImageNumber(GameObject numberRoot, GameObject otherNumberRoot ,List<string> numberStr, float sizeRatio)
	{
		if(numberRoot == null || numberStr == null)
		{
			return;
		}
		// The root is activated before the lookup because GetNGUIPart skips inactive objects.
		numberRoot.SetActive(true);
		if (otherNumberRoot !=null)
		{
			otherNumberRoot.SetActive(false);
		}
		int index = 0;
		// The list is walked backwards, so for 305 Number1 gets gate3, Number2 gate0 and Number3
		// gate5.
		for(int i = numberStr.Count - 1; i >= 0; i--)
		{
			UISprite sprite = Instance.GetNGUIPart<UISprite>(numberRoot.transform, "Number" + ( index + 1));
			if(sprite != null)
			{
				sprite.spriteName = numberStr[i];
				sprite.MakePixelPerfect();
				sprite.transform.localScale *= sizeRatio;
				index++;
			}
		}
	}
	private void UpdateAttackTime(int attTime)
	{
		// The buy reply gives the new attempt total, which replaces the local count.
		leftAttackTime = attTime;
		SetLeftAttackTime(leftAttackTime);
		game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@JewelMine_buyCountScuess"));
	}
	
	public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
	{
        base.Event_NetMessage(netNode, state);
        // Responses are handled by node id: 200 gate info, 300 hit result, 400 buy attempts, 220
        // VIP purchase. A refused hit frees the next zombie click.
        if (checkReturnData(netNode) == false)
        {
            // A refused hit clears the lock, so the next click can send a new request.
            if (netNode.ID == 300)
            {
                isHandleBeat = false;
                currentBeatZombineRoot = null;
            }
            return;
        }

        switch (netNode.ID)
        {
            case 200:
                if (!string.IsNullOrEmpty(netNode.netNode.text))
                {
                    try
                    {
                        // A parse failure is only logged; jewelMineGateInfo then keeps its earlier
                        // value, and that value is applied again below.
                        jewelMineGateInfo = JsonMapper.ToObject<PVZ_Json_JewelMineGateInfo>(netNode.netNode.text);
                    }
                    catch (Exception e)
                    {
                        Debug.Log("exception:" + e.Message);
                    }
                    if (jewelMineGateInfo != null)
                    {
                        SetJewelMineGateInfor();
                    }
                }
                break;
            case 300:
                if (!string.IsNullOrEmpty(netNode.netNode.text))
                {
                    PVZ_JewelMineZombieBeatInfo zombieBeatInfo = null;
                    try
                    {
                        zombieBeatInfo = JsonMapper.ToObject<PVZ_JewelMineZombieBeatInfo>(netNode.netNode.text);
                    }
                    catch (Exception e)
                    {
                        pvz_monobase.print(e.Message);
                    }
                    if (zombieBeatInfo != null)
                    {
                        BeatZombieHandle(zombieBeatInfo);
                    }
                    else
                    {
                        // An empty-of-result hit reply releases the lock at once, as the summary
                        // on DelayToRecoverBeatZombie says.
                        isHandleBeat = false;
                        currentBeatZombineRoot = null;
                    }
                }
                break;
            case 400:
                if (!string.IsNullOrEmpty(netNode.netNode.text))
                {
                    int leftCount = 0;
                    try
                    {
                        // TryParse leaves leftCount at 0 when the text is not a number, so a bad
                        // reply sets attempts to zero.
                        int.TryParse(netNode.netNode.text, out leftCount);
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e.Message);
                    }
                    // The purchased count is subtracted locally; canBuyCount is not read from this
                    // reply.
                    canBuyCount -= buyBeatTimeCount;
                    UpdateAttackTime(leftCount);
                }
                break;
            case 220:
                PVZ_VipReturnClass vipReturn = PVZ_jsonManager.MapToBattleJsonVipReturnClass(netNode.netNode.text);
                // The VIP expiry from the reply is converted and stored on the player before the
                // level check below.
                game_manager.Player._VipTime = (int)PVZ_XML_manager.GetValue(vipReturn.append.vip_etime);
                game_manager.changeMoney(-388L, 0);
                // VIP grade is raised to 1 only when the new expiry is in the future and the grade
                // was 0.
                if (game_manager.Player._VipTime - game_manager.GetTimeStamp() > 0 && game_manager.Player.VIP_grade == 0)
                {
                    game_manager.Player.VIP_grade = 1;
                }
                NGUI_manager.playerTitle.changeVipImage();
                string bannerText = PVZ_XML_manager.getLanguageByName("@SellGoodsWindow130", amount, PVZ_XML_manager.getLanguageByName("@IOS059"), null, null, null);
                game_manager.CreateYellowBanner(bannerText);
                break;
        }
	}
}

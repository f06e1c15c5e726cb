/*
 * Shows cross-server contest rules and, for registration, a sign-up button with a countdown.
 * Init(string) shows only rule text and hides the timer and button. Init(ruleDescription) fills
 * the registration text, starts the countdown and arms the button. While the countdown runs,
 * DoUpdate calls SetTime about once a second, and the apply button checks the player's level
 * before opening the plant-choose window.
 */
using System;
using UnityEngine;

public class CrossServerWindowApply : NGUI_windowBase
{
	public UISprite title;

	public UILabel timeLabel;

	public UILabel timeDes;

	public UILabel ruleLabel;

	public UIButton apply;

	public UISlicedSprite applySprite;

	private ruleDescription rule;

	/// <summary>
	/// Remaining registration time in seconds, lowered by one on each SetTime call.
	/// </summary>
	private int time;

	private float currentTime;

	/// <summary>
	/// Only Init(ruleDescription) sets this, so a window opened with Init(string) never ticks.
	/// </summary>
	private bool beginTimeBack;

	public void Init(string type)
	{
		switch (type)
		{
		case "1":
			this.title.spriteName = "8";
			this.title.transform.localScale = new Vector3(130f, 30f, 1f);
			this.ruleLabel.text = PVZ_XML_manager.getLanguageByName("@Qualifying02");
			this.timeDes.gameObject.SetActive(false);
			this.timeLabel.gameObject.SetActive(false);
			this.apply.gameObject.SetActive(false);
			break;
		case "2":
			this.title.spriteName = "1";
			this.title.transform.localScale = new Vector3(150f, 30f, 1f);
			this.ruleLabel.text = PVZ_XML_manager.getLanguageByName("@CrossServerWindowFinalRule02");
			this.timeDes.gameObject.SetActive(false);
			this.timeLabel.gameObject.SetActive(false);
			this.apply.gameObject.SetActive(false);
			break;
		}
	}

	public void Init(ruleDescription rule)
	{
		this.rule = rule;
		this.ruleLabel.text = PVZ_XML_manager.getLanguageByName("@PVZ_WindowApply3", rule.registrationLowestLevel, rule.registrationEndTime, rule.qualifyingStartTime, string.Empty, string.Empty);
		this.timeLabel.gameObject.SetActive(true);
		this.apply.gameObject.SetActive(true);
		// When isSignUp is "1" the button stays visible, but its collider is off, so it takes no
		// clicks.
		if (rule.isSignUp == "1")
		{
			this.applySprite.spriteName = "6";
			this.apply.collider.enabled = false;
		}
		this.time = int.Parse(rule.registrationTimeRemaining);
		this.currentTime = Time.time;
		// One tick runs at once, so the label has a value before the first second passes. For
		// example, a remaining "3700" becomes 3699 and reads 0 days, 1 hour, 1 minute, because
		// seconds are never written.
		this.SetTime();
		this.beginTimeBack = true;
	}

	protected override void begin()
	{
		base.begin();
	}

	protected override void DoUpdate()
	{
		base.DoUpdate();
		if (!this.beginTimeBack)
		{
			return;
		}
		// currentTime is reset to the frame that crossed the one-second mark, not moved forward by
		// exactly one second.
		if (Time.time - this.currentTime >= 1f)
		{
			this.currentTime = Time.time;
			this.SetTime();
		}
	}

	private void SetTime()
	{
		if (this.time < 0)
		{
			return;
		}
		// At zero both labels are hidden and the count still drops to -1. Later calls then return
		// at the check above.
		if (this.time == 0)
		{
			this.timeLabel.gameObject.SetActive(false);
			this.timeDes.gameObject.SetActive(false);
		}
		this.time--;
		TimeSpan timeSpan = new TimeSpan(0, 0, this.time);
		this.timeLabel.text = timeSpan.Days + PVZ_XML_manager.getLanguageByName("@PVZ_WindowApply10");
		this.timeLabel.text += timeSpan.Hours;
		this.timeLabel.text += PVZ_XML_manager.getLanguageByName("@PVZ_WindowApply11");
		this.timeLabel.text += timeSpan.Minutes;
		this.timeLabel.text += PVZ_XML_manager.getLanguageByName("@PVZ_WindowApply12");
	}

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		if (gameObjName == "ButtonApply")
		{
			if (this.rule == null)
			{
				return;
			}
			// The player's grade is compared with the rule's minimum level. Below it, a banner is
			// shown and the window stays open.
			if (game_manager.Player.grade < int.Parse(this.rule.registrationLowestLevel))
			{
				game_manager.CreateYellowBanner(PVZ_XML_manager.getLanguageByName("@PVZ_WindowApply5", this.rule.registrationLowestLevel, string.Empty, string.Empty, string.Empty, string.Empty));
				return;
			}
			PVZ_windowPlantChoose plantChooseWindow = NGUI_manager.openWindow("PVZ_plantChoose", null).GetComponent<PVZ_windowPlantChoose>();
			plantChooseWindow.inCrossServerApply = true;
			this.hideWindow();
		}
	}
}

/*
 * Hunting-grounds window in which each of three buttons sends one network request for a cave type
 * (private, public or private_2) through the shared net node list. The two private types require a
 * minimum grade. When the window opens, it moves the new-player guide on from step 0 and attaches
 * task arrows to its buttons. The name of the last clicked object is kept in a static field,
 * readable through GetName.
 */
using System;
using UnityEngine;

public class PVZ_WindowHuntingGrounds : NGUI_windowBase
{
	public GameObject noticeArrow;

	public Transform ButtonPublic;

	public Transform ButtonPersonal;

	public Transform ButtonNight;

	/// <summary>
	/// Name of the last clicked object. It is set before any grade check, so a refused click is
	/// still recorded.
	/// </summary>
	public static string Name;

	protected override void begin()
	{
		base.begin();
		// Advances the new-player guide only when it is at step 0.
		if (game_manager.Player.newPlayer_win != null && game_manager.Player.newPlayer_win.STEP == 0)
		{
			game_manager.Player.newPlayer_win.MoveNextStep();
			game_manager.Player.newPlayer_win.refresh();
		}
		this.SetTaskArrorwGuide();
	}

	public static string GetName()
	{
		return PVZ_WindowHuntingGrounds.Name;
	}

	public static void SetName(string name)
	{
		PVZ_WindowHuntingGrounds.Name = name;
	}

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		PVZ_WindowHuntingGrounds.SetName(gameObjName);
		if (gameObjName == "Button_A1")
		{
			// Below grade 3, an error box opens and no request is sent.
			if (game_manager.Player.grade < 3)
			{
				NGUI_manager.openWindow("PVZ_messagebox_lineError", this.fatherWindow).GetComponent<PVZ_messagebox_errorLine>().startError(PVZ_XML_manager.getLanguageByName("@firstpage002"));
				return;
			}
			// Each request turns on full-screen loading, clears the pending node list, adds one
			// node and starts the list. The node name matches the type segment of the URL, which
			// carries the player Id and the cookie.
			string url = PVZ_networkManager.ServerPath + "/pvz/index.php/cave/index/id/" + game_manager.Player.Id.ToString() + "/type/private?pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
			PVZ_networkManager.setFullScreentLoading(true);
			PVZ_networkManager.CleanNetNodeList();
			PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(null, "private", 15, url));
			PVZ_networkManager.beginNetNodeList();
			this.windowAnim = GUI_anim_class.None;
		}
		if (gameObjName == "Button_A2")
		{
			string url = PVZ_networkManager.ServerPath + "/pvz/index.php/cave/index/id/" + game_manager.Player.Id.ToString() + "/type/public?pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
			PVZ_networkManager.setFullScreentLoading(true);
			PVZ_networkManager.CleanNetNodeList();
			PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(null, "public", 15, url));
			PVZ_networkManager.beginNetNodeList();
			// The public request also advances the guide when it is at step 200. It then destroys
			// the notice arrow and nulls the field, so later clicks skip this step.
			if (game_manager.Player.newPlayer_win != null && game_manager.Player.newPlayer_win.STEP == 200)
			{
				game_manager.Player.newPlayer_win.MoveNextStep();
				game_manager.Player.newPlayer_win.refresh();
			}
			this.windowAnim = GUI_anim_class.None;
			if (this.noticeArrow != null)
			{
				UnityEngine.Object.Destroy(this.noticeArrow);
				this.noticeArrow = null;
			}
		}
		if (gameObjName == "Button_A3")
		{
			// Below grade 8, the private_2 request is blocked and an error box opens.
			if (game_manager.Player.grade < 8)
			{
				NGUI_manager.openWindow("PVZ_messagebox_lineError", this.fatherWindow).GetComponent<PVZ_messagebox_errorLine>().startError(PVZ_XML_manager.getLanguageByName("@firstpage003"));
				return;
			}
			string url = PVZ_networkManager.ServerPath + "/pvz/index.php/cave/index/id/" + game_manager.Player.Id.ToString() + "/type/private_2?pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
			PVZ_networkManager.setFullScreentLoading(true);
			PVZ_networkManager.CleanNetNodeList();
			PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(null, "private_2", 15, url));
			PVZ_networkManager.beginNetNodeList();
			this.windowAnim = GUI_anim_class.None;
		}
	}

	/// <summary>
	/// Finds the main window by name under UIScaleRoot. For each task flag set there, it attaches
	/// an arrow to the matching button unless that button already has a child named Arrorw. Flags
	/// 1, 2, 4 to 7, 20 and 21 use ButtonPublic, flags 11, 15 and 17 use ButtonPersonal, and flag
	/// 19 uses ButtonNight. Every arrow gets the same offset and scale.
	/// </summary>
	public void SetTaskArrorwGuide()
	{
		PVZ_windowMain mainWindow = NGUI_manager.UIScaleRoot.transform.FindChild("PVZ_windowMain").gameObject.GetComponent<PVZ_windowMain>();
		if (mainWindow.TaskArrorw_1 && this.ButtonPublic.FindChild("Arrorw") == null)
		{
			mainWindow.SetArrorw(this.ButtonPublic, new Vector3(0f, 200f, -10f), new Vector3(1.5f, 1.5f, 1f), default(Vector3));
		}
		if (mainWindow.TaskArrorw_2 && this.ButtonPublic.FindChild("Arrorw") == null)
		{
			mainWindow.SetArrorw(this.ButtonPublic, new Vector3(0f, 200f, -10f), new Vector3(1.5f, 1.5f, 1f), default(Vector3));
		}
		if (mainWindow.TaskArrorw_4 && this.ButtonPublic.FindChild("Arrorw") == null)
		{
			mainWindow.SetArrorw(this.ButtonPublic, new Vector3(0f, 200f, -10f), new Vector3(1.5f, 1.5f, 1f), default(Vector3));
		}
		if (mainWindow.TaskArrorw_5 && this.ButtonPublic.FindChild("Arrorw") == null)
		{
			mainWindow.SetArrorw(this.ButtonPublic, new Vector3(0f, 200f, -10f), new Vector3(1.5f, 1.5f, 1f), default(Vector3));
		}
		if (mainWindow.TaskArrorw_6 && this.ButtonPublic.FindChild("Arrorw") == null)
		{
			mainWindow.SetArrorw(this.ButtonPublic, new Vector3(0f, 200f, -10f), new Vector3(1.5f, 1.5f, 1f), default(Vector3));
		}
		if (mainWindow.TaskArrorw_7 && this.ButtonPublic.FindChild("Arrorw") == null)
		{
			mainWindow.SetArrorw(this.ButtonPublic, new Vector3(0f, 200f, -10f), new Vector3(1.5f, 1.5f, 1f), default(Vector3));
		}
		if (mainWindow.TaskArrorw_11 && this.ButtonPersonal.FindChild("Arrorw") == null)
		{
			mainWindow.SetArrorw(this.ButtonPersonal, new Vector3(0f, 200f, -10f), new Vector3(1.5f, 1.5f, 1f), default(Vector3));
		}
		if (mainWindow.TaskArrorw_15 && this.ButtonPersonal.FindChild("Arrorw") == null)
		{
			mainWindow.SetArrorw(this.ButtonPersonal, new Vector3(0f, 200f, -10f), new Vector3(1.5f, 1.5f, 1f), default(Vector3));
		}
		if (mainWindow.TaskArrorw_17 && this.ButtonPersonal.FindChild("Arrorw") == null)
		{
			mainWindow.SetArrorw(this.ButtonPersonal, new Vector3(0f, 200f, -10f), new Vector3(1.5f, 1.5f, 1f), default(Vector3));
		}
		if (mainWindow.TaskArrorw_19 && this.ButtonNight.FindChild("Arrorw") == null)
		{
			mainWindow.SetArrorw(this.ButtonNight, new Vector3(0f, 200f, -10f), new Vector3(1.5f, 1.5f, 1f), default(Vector3));
		}
		if (mainWindow.TaskArrorw_20 && this.ButtonPublic.FindChild("Arrorw") == null)
		{
			mainWindow.SetArrorw(this.ButtonPublic, new Vector3(0f, 200f, -10f), new Vector3(1.5f, 1.5f, 1f), default(Vector3));
		}
		if (mainWindow.TaskArrorw_21 && this.ButtonPublic.FindChild("Arrorw") == null)
		{
			mainWindow.SetArrorw(this.ButtonPublic, new Vector3(0f, 200f, -10f), new Vector3(1.5f, 1.5f, 1f), default(Vector3));
		}
	}
}

/*
 * Settings hub window. When it opens, it fills in the server name, the user id and, outside debug
 * builds and only when app info exists, the app version. The feedback and forum buttons show only
 * when Is91Platform is true. Clicks open the picture or setting window and hide this one, or call
 * the SDK's Extends.
 */
using UnityEngine;

public class PVZ_WindowSystemSetting : NGUI_windowBase
{
	public UILabel serverName;

	public UILabel version;

	public UILabel userID;

	public NGUI_buttonBase buttonFeedback;

	public NGUI_buttonBase buttonForum;

	protected override void begin()
	{
		base.begin();
		this.serverName.text = PVZ_ChooseServer.chooseServerName;
		if (!Debug.isDebugBuild && APPInfoClassManager.appInfo != null)
		{
			this.version.text = APPInfoClassManager.appInfo.version;
		}
		MonoBehaviour.print(game_manager.plantform.ToString());
		if (GameNameManager.Is91Platform())
		{
			this.buttonFeedback.gameObject.SetActive(true);
			this.buttonForum.gameObject.SetActive(true);
		}
		else
		{
			this.buttonFeedback.gameObject.SetActive(false);
			this.buttonForum.gameObject.SetActive(false);
		}
		this.userID.text = Android_SDK_Manager.userId;
	}

	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		if (gameObjName == "Button_Picture")
		{
			// The picture window needs grade 12. Below that, an error box opens and this window
			// stays visible.
			if (game_manager.Player.grade < 12)
			{
				NGUI_manager.openWindow("PVZ_messagebox_lineError", this.fatherWindow).GetComponent<PVZ_messagebox_errorLine>().startError(PVZ_XML_manager.getLanguageByName("@firstpage008"));
			}
			else
			{
				NGUI_manager.openWindow("PVZ_windowPicture", this.fatherWindow);
				this.windowAnim = GUI_anim_class.None;
				this.hideWindow();
			}
		}
		else if (gameObjName == "Button_Setting")
		{
			NGUI_manager.openWindow("PVZ_windowSetting", this.fatherWindow);
			this.windowAnim = GUI_anim_class.None;
			this.hideWindow();
		}
		else if (gameObjName == "Button_FeedBack")
		{
			if (GameNameManager.Is91Platform())
			{
				MonoBehaviour.print("feed");
				// Extends receives 1 for feedback and 2 for forum. The platform check is repeated
				// here, so these calls run only when Is91Platform is true.
				Android_SDK_Manager.Extends(1);
			}
		}
		else if (gameObjName == "Button_Forum")
		{
			if (GameNameManager.Is91Platform())
			{
				MonoBehaviour.print("forum");
				Android_SDK_Manager.Extends(2);
			}
		}
	}
}

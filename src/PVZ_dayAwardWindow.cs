/*
 * Shows the daily login reward window. When it opens, it sets the prompt text and passes the
 * amount parsed from num's text to game_manager.changeMoney, so num must already hold the amount
 * before begin runs. Confirming reopens the parent window, or the title and main windows if there
 * is none.
 */
using UnityEngine;


/// <summary>
/// 每日登陆奖励界面
/// </summary>
public class PVZ_dayAwardWindow : NGUI_windowBase {
	public UILabel num;				// 奖励数量
	public UILabel font;			// 提示文字

	// 开始
	protected override void begin()
	{
		base.begin();

		font.text = PVZ_XML_manager.getLanguageByName("@IOS_224", GameNameManager.GetGameName());
		game_manager.changeMoney((int)PVZ_XML_manager.GetValue(num.text),1);

	}

	public override void buttonEventBase (string gameObjName)
	{
		base.buttonEventBase (gameObjName);

		if( gameObjName == "ButtonSure" )
		{
			if (fatherWindow != null)
			{
				NGUI_manager.openWindow(fatherWindow.name);
			}
			else
			{
				NGUI_manager.openWindow("PVZ_title");
				NGUI_manager.openWindow("PVZ_windowMain");
			}
		}
		// Every button, not only ButtonSure, ends here, so any press closes this window with no
		// animation.
		windowAnim = GUI_anim_class.None;
		hideWindow();
		
	}


}

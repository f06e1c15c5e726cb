/*
 * Chat window that keeps three capped message histories (all, world, personal) and shows one of
 * them as rows in an NGUI table. Each incoming message goes through AddNormalMessageButton. That
 * method formats the message, adds it to the histories, and adds a row only if the chat window
 * state flag is on and the message fits the shown channel. begin sets that flag, loads keywords
 * once and rebuilds rows for the current filter. DoDisable clears the flag and destroys the rows,
 * but the histories stay. Submit reads the input field and sends through the manager given to
 * SetChatManager, on the input channel chosen in the popup list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PVZ_WindowChat : NGUI_windowBase
{
	/// <summary>
	/// Channel that outgoing text is sent on. OnSelectionChange switches it and Submit reads it.
	/// </summary>
	public enum InputChannel
	{
		world,
		personal
	}

	/// <summary>
	/// Filter for which history the table shows. Any message type other than world or personal maps
	/// to all.
	/// </summary>
	public enum ShowChannel
	{
		all,
		world,
		personal
	}

	public UIPopupList PopupList;

	/// <summary>
	/// Set in begin to this same component. It is passed to warning rows and to the player info
	/// window as their parent.
	/// </summary>
	private PVZ_WindowChat pvz_windowchat;

	public UIDraggablePanel textFieldPanel;

	public UIScrollBar scroll;

	public UIPanel menu;

	public PVZ_buttonChatAddFriend buttonAddFriends;

	private ChatManager cm;

	public UISprite menuBack;

	public PVZ_WindowChat.InputChannel currentChannel;

	private PVZ_WindowChat.ShowChannel currentShowChannel;

	/// <summary>
	/// Every message, capped at maxEntries by dropping the oldest entry before adding a new one.
	/// </summary>
	private List<Message> messageList;

	/// <summary>
	/// Personal and system messages.
	/// </summary>
	private List<Message> PersonalMessageList;

	/// <summary>
	/// World and system messages.
	/// </summary>
	private List<Message> WorldMessageList;

	public UITable messageTable;

	/// <summary>
	/// Normal rows now in messageTable. Only AddNormalMessageButton enforces maxEntries on this
	/// list.
	/// </summary>
	private List<PVZ_ButtonNormalChatMessage> normalMessageButtonList;

	/// <summary>
	/// Warning rows now in messageTable. No cap applies, and they are kept in no history.
	/// </summary>
	private List<PVZ_ButtonWarningChatMessage> warningMessageButtonList;

	public PVZ_WindowSamplePlayerInfo playerInfoWindow;

	public UIInput input;

	/// <summary>
	/// Prefix added to each new row's object name, then incremented. ClearUITable resets it to 1,
	/// so the first row after a clear gets 1, the next 2, and so on.
	/// </summary>
	public int messageCount = 1;

	/// <summary>
	/// Menu background layouts. The default pair is used when the add-friend button shows. The
	/// fixed pair moves it up to y 46 and shortens its height from 320 to 220 when the sender is
	/// already a friend.
	/// </summary>
	private Vector3 defaultPosition = new Vector3(0f, 0f, 5f);

	private Vector3 fixedPosition = new Vector3(0f, 46f, 5f);

	private Vector3 defaultScale = new Vector3(250f, 320f, 1f);

	private Vector3 fixedScale = new Vector3(250f, 220f, 1f);

	public static bool disableSelf = true;

	/// <summary>
	/// Sender id that ShowMenu checks against the player's friend list.
	/// </summary>
	public static string messageSrcID = "0";

	/// <summary>
	/// Target of private messages. Submit overwrites the name with the word typed after the slash.
	/// A non-empty name lets OnSelectionChange build the "/name " prefix.
	/// </summary>
	public static string personalChatObjID = "-9999";

	public static string personalChatObjName = string.Empty;

	/// <summary>
	/// Cap applied to each history on its own and to the normal row list.
	/// </summary>
	public int maxEntries = 50;

	private string currentInputText = string.Empty;

	/// <summary>
	/// Set by initKeyWords, so keywords load only on the first begin of this instance.
	/// </summary>
	private bool HavaInitKeyWords;

	public static void setPersonalChatObj(string id, string name)
	{
		PVZ_WindowChat.personalChatObjID = id;
		PVZ_WindowChat.personalChatObjName = name;
	}

	/// <summary>
	/// Hides the add-friend button for a friend and sets the shorter, raised background. Otherwise
	/// it shows the button and restores the default layout.
	/// </summary>
	private void FixedMenu(bool isFriend)
	{
		if (isFriend)
		{
			this.buttonAddFriends.gameObject.SetActive(false);
			this.menuBack.transform.localPosition = this.fixedPosition;
			this.menuBack.transform.localScale = this.fixedScale;
		}
		else
		{
			this.buttonAddFriends.gameObject.SetActive(true);
			this.menuBack.transform.localPosition = this.defaultPosition;
			this.menuBack.transform.localScale = this.defaultScale;
		}
	}

	/// <summary>
	/// Opens the sender menu, laid out according to whether messageSrcID is already a friend. Does
	/// nothing when no menu is assigned.
	/// </summary>
	public void ShowMenu()
	{
		if (this.menu == null)
		{
			return;
		}
		this.menu.gameObject.SetActive(true);
		bool isFriend = game_manager.Player.isMyFriend(PVZ_WindowChat.messageSrcID);
		this.FixedMenu(isFriend);
	}

	public void HideMenu()
	{
		if (this.menu == null)
		{
			return;
		}
		this.menu.gameObject.SetActive(false);
	}

	/// <summary>
	/// InitList runs first so Clear never hits a null list. It then empties all histories and
	/// destroys every row.
	/// </summary>
	public void ClearMessageList()
	{
		this.InitList();
		this.messageList.Clear();
		this.PersonalMessageList.Clear();
		this.WorldMessageList.Clear();
		this.ClearUITable();
	}

	public void AddNormalMessageButton(Message ms)
	{
		if (this.messageTable == null || ms == null)
		{
			return;
		}
		if (this.PersonalMessageList == null)
		{
			this.PersonalMessageList = new List<Message>();
		}
		if (this.WorldMessageList == null)
		{
			this.WorldMessageList = new List<Message>();
		}
		if (this.normalMessageButtonList == null)
		{
			this.normalMessageButtonList = new List<PVZ_ButtonNormalChatMessage>();
		}
		if (this.messageList == null)
		{
			this.messageList = new List<Message>();
		}
		// Trimming before the add keeps the count at maxEntries. For example, with 50 stored, the
		// oldest is dropped and the new message brings it back to 50.
		if (this.messageList.Count == this.maxEntries)
		{
			this.messageList.RemoveAt(0);
		}
		// Overwrites the message text with its formatted form. The stored text then carries the
		// color tag and channel label, and formatting the same object again would add a second
		// prefix.
		ms.setText(this.FormatChatMessage(ms));
		this.messageList.Add(ms);
		switch (ms.getType())
		{
		// System messages go into both the world and personal histories, so they appear under
		// every filter.
		case Message.SYSTEM:
			if (this.WorldMessageList.Count == this.maxEntries)
			{
				this.WorldMessageList.RemoveAt(0);
			}
			this.WorldMessageList.Add(ms);
			if (this.PersonalMessageList.Count == this.maxEntries)
			{
				this.PersonalMessageList.RemoveAt(0);
			}
			this.PersonalMessageList.Add(ms);
			break;
		case Message.WORLD:
			if (this.WorldMessageList.Count == this.maxEntries)
			{
				this.WorldMessageList.RemoveAt(0);
			}
			this.WorldMessageList.Add(ms);
			break;
		case Message.PERSONAL:
			if (this.PersonalMessageList.Count == this.maxEntries)
			{
				this.PersonalMessageList.RemoveAt(0);
			}
			this.PersonalMessageList.Add(ms);
			break;
		}
		// System rows show under any filter. Other types must map to the shown filter, or the
		// filter must be all.
		if (ms.getType() == Message.SYSTEM || this.currentShowChannel == this.changeToEnum(ms.getType()) || this.currentShowChannel == PVZ_WindowChat.ShowChannel.all)
		{
			// No rows are built while the window is closed. begin rebuilds them from the histories
			// later.
			if (PVZ_WindowChatManager.chatWindowState)
			{
				// Drops the oldest button only when a new one is added, so the table never holds more
				// than maxEntries normal rows.
				if (this.normalMessageButtonList.Count == this.maxEntries)
				{
					PVZ_ButtonNormalChatMessage oldest = this.normalMessageButtonList[0];
					this.normalMessageButtonList.RemoveAt(0);
					NGUITools.Destroy(oldest.gameObject);
				}
				this.AddNormalMessageButtonToUITable(ms);
			}
		}
	}

	/// <summary>
	/// Adds a local warning row with an NGUI color tag in front of the text. It is not stored in
	/// any history, so the next ClearUITable or channel switch removes it for good.
	/// </summary>
	public void AddWarningMessageButton(string text)
	{
		text = "[dc143c]" + text;
		if (this.warningMessageButtonList == null)
		{
			this.warningMessageButtonList = new List<PVZ_ButtonWarningChatMessage>();
		}
		GameObject row = game_manager.Create_NGUI_Obj("PVZ_ButtonWarningChatMessage");
		row.gameObject.name = this.messageCount.ToString() + row.gameObject.name;
		this.messageCount++;
		row.GetComponent<PVZ_ButtonWarningChatMessage>().init(text);
		row.GetComponent<PVZ_ButtonWarningChatMessage>().setFatherWindow(this.pvz_windowchat);
		row.transform.parent = this.messageTable.transform;
		row.transform.localScale = Vector3.one;
		row.transform.localPosition = Vector3.one;
		this.warningMessageButtonList.Add(row.GetComponent<PVZ_ButtonWarningChatMessage>());
		this.messageTable.Reposition();
		// Runs UpdateUITable 0.1 s later instead of at once, after Reposition has laid out the new
		// row.
		base.Invoke("UpdateUITable", 0.1f);
	}

	/// <summary>
	/// Creates one row for a message and adds it to normalMessageButtonList, which must already
	/// exist. It enforces no cap itself: ReFreshUITable calls it once per stored message. System
	/// messages get needprint false and every other type gets true.
	/// </summary>
	private void AddNormalMessageButtonToUITable(Message ms)
	{
		GameObject row = game_manager.Create_NGUI_Obj("PVZ_ButtonNormalChatMessage");
		row.gameObject.name = this.messageCount.ToString() + row.gameObject.name;
		this.messageCount++;
		bool needprint = true;
		// System rows are created with needprint false. Every other type passes true.
		if (ms.getType() == Message.SYSTEM)
		{
			needprint = false;
		}
		row.GetComponent<PVZ_ButtonNormalChatMessage>().init(ms.getSrcID(), ms.getText(), ms.getSrc(), needprint, this);
		row.transform.parent = this.messageTable.transform;
		row.transform.localScale = Vector3.one;
		row.transform.localPosition = Vector3.one;
		this.normalMessageButtonList.Add(row.GetComponent<PVZ_ButtonNormalChatMessage>());
		this.messageTable.Reposition();
		base.Invoke("UpdateUITable", 0.1f);
	}

	/// <summary>
	/// Destroys every row and resets the naming counter. The histories are not touched, so
	/// ReFreshUITable can rebuild from them.
	/// </summary>
	public void ClearUITable()
	{
		if (this.normalMessageButtonList == null && this.warningMessageButtonList == null)
		{
			return;
		}
		foreach (PVZ_ButtonNormalChatMessage button in this.normalMessageButtonList)
		{
			NGUITools.Destroy(button.gameObject);
		}
		this.normalMessageButtonList.Clear();
		foreach (PVZ_ButtonWarningChatMessage warning in this.warningMessageButtonList)
		{
			NGUITools.Destroy(warning.gameObject);
		}
		this.warningMessageButtonList.Clear();
		this.messageCount = 1;
	}

	/// <summary>
	/// Appends rows for one history without clearing first: 1 is all, 2 is world, 3 is personal,
	/// and any other value adds nothing.
	/// </summary>
	private void ReFreshUITable(int type)
	{
		if (type == 1)
		{
			foreach (Message message in this.messageList)
			{
				this.AddNormalMessageButtonToUITable(message);
			}
		}
		else if (type == 2)
		{
			foreach (Message message in this.WorldMessageList)
			{
				this.AddNormalMessageButtonToUITable(message);
			}
		}
		else if (type == 3)
		{
			foreach (Message message in this.PersonalMessageList)
			{
				this.AddNormalMessageButtonToUITable(message);
			}
		}
	}

	/// <summary>
	/// Maps a message type to a show filter. World and personal map to their filters, and every
	/// other type falls to all.
	/// </summary>
	private PVZ_WindowChat.ShowChannel changeToEnum(int type)
	{
		PVZ_WindowChat.ShowChannel result = PVZ_WindowChat.ShowChannel.all;
		switch (type)
		{
		case Message.WORLD:
			result = PVZ_WindowChat.ShowChannel.world;
			break;
		case Message.PERSONAL:
			result = PVZ_WindowChat.ShowChannel.personal;
			break;
		}
		return result;
	}

	/// <summary>
	/// Creates only the lists that are null. Existing lists keep their contents.
	/// </summary>
	private void InitList()
	{
		if (this.messageList == null)
		{
			this.messageList = new List<Message>();
		}
		if (this.PersonalMessageList == null)
		{
			this.PersonalMessageList = new List<Message>();
		}
		if (this.WorldMessageList == null)
		{
			this.WorldMessageList = new List<Message>();
		}
		if (this.warningMessageButtonList == null)
		{
			this.warningMessageButtonList = new List<PVZ_ButtonWarningChatMessage>();
		}
		if (this.normalMessageButtonList == null)
		{
			this.normalMessageButtonList = new List<PVZ_ButtonNormalChatMessage>();
		}
	}

	/// <summary>
	/// Sets the state flag so later messages add rows, and makes sure the lists exist before
	/// ReFreshUITable reads them. It then rebuilds rows for the filter kept from the last session.
	/// </summary>
	protected override void begin()
	{
		base.begin();
		this.InitChatWelcomeText();
		PVZ_WindowChatManager.chatWindowState = true;
		this.pvz_windowchat = base.GetComponent<PVZ_WindowChat>();
		this.InitList();
		if (!this.HavaInitKeyWords)
		{
			this.initKeyWords();
		}
		switch (this.currentShowChannel)
		{
		case PVZ_WindowChat.ShowChannel.all:
			this.ReFreshUITable(1);
			break;
		case PVZ_WindowChat.ShowChannel.world:
			this.ReFreshUITable(2);
			break;
		case PVZ_WindowChat.ShowChannel.personal:
			this.ReFreshUITable(3);
			break;
		}
		this.messageTable.Reposition();
		base.Invoke("UpdateUITable", 0.1f);
	}

	/// <summary>
	/// Puts the localized welcome text, with the game name as its argument, into the first label
	/// under the text panel.
	/// </summary>
	private void InitChatWelcomeText()
	{
		UILabel welcomeLabel = this.textFieldPanel.GetComponentInChildren<UILabel>();
		if (welcomeLabel != null)
		{
			welcomeLabel.text = PVZ_XML_manager.getLanguageByName("@ChatWelcome", GameNameManager.GetGameName(), null, null, null, null);
		}
	}

	/// <summary>
	/// With the flag cleared, messages that arrive while closed still reach the histories but
	/// create no rows.
	/// </summary>
	public override void DoDisable()
	{
		base.DoDisable();
		PVZ_WindowChatManager.chatWindowState = false;
		this.ClearUITable();
	}

	/// <summary>
	/// Keeps the first non-null manager and ignores later calls. A null argument only logs an
	/// error.
	/// </summary>
	public void SetChatManager(ChatManager cm)
	{
		if (cm == null)
		{
			Debug.LogError("the chat manager is not exist...");
			return;
		}
		if (this.cm != null || cm == null)
		{
			return;
		}
		this.cm = cm;
	}

	/// <summary>
	/// Dispatches on the clicked object's name. The checks are separate ifs, but each compares
	/// against a different fixed name.
	/// </summary>
	public override void buttonEventBase(string gameObjName)
	{
		base.buttonEventBase(gameObjName);
		if (gameObjName == "ButtonAll")
		{
			this.changeChannel(PVZ_WindowChat.ShowChannel.all);
		}
		if (gameObjName == "ButtonWorld")
		{
			this.changeChannel(PVZ_WindowChat.ShowChannel.world);
		}
		if (gameObjName == "ButtonPersonal")
		{
			this.changeChannel(PVZ_WindowChat.ShowChannel.personal);
		}
		if (gameObjName == "ButtonNameCollider")
		{
			this.ShowMenu();
		}
		if (gameObjName == "CloseMenu")
		{
			this.HideMenu();
		}
		if (gameObjName == "ButtonPersonalChat")
		{
			// Selects the personal entry and calls OnSelectionChange directly. OnSelectionChange
			// removes all spaces before comparing, so the leading padding does not affect the
			// match.
			this.PopupList.selection = "  " + PVZ_XML_manager.getLanguageByName("@PVZ_WindowChat5");
			this.OnSelectionChange("  " + PVZ_XML_manager.getLanguageByName("@PVZ_WindowChat5"));
			this.HideMenu();
		}
		if (gameObjName == "ButtonSubmit")
		{
			this.Submit();
		}
	}

	/// <summary>
	/// Does nothing if the filter is unchanged. Otherwise it rebuilds rows from the matching
	/// history and stores the new filter after the rebuild.
	/// </summary>
	private void changeChannel(PVZ_WindowChat.ShowChannel toChannel)
	{
		if (this.currentShowChannel == toChannel)
		{
			return;
		}
		if (toChannel == PVZ_WindowChat.ShowChannel.all)
		{
			this.ClearUITable();
			this.ReFreshUITable(1);
		}
		else if (toChannel == PVZ_WindowChat.ShowChannel.world)
		{
			this.ClearUITable();
			this.ReFreshUITable(2);
		}
		else if (toChannel == PVZ_WindowChat.ShowChannel.personal)
		{
			this.ClearUITable();
			this.ReFreshUITable(3);
		}
		this.currentShowChannel = toChannel;
		base.Invoke("UpdateUITable", 0.1f);
	}

	/// <summary>
	/// Parses "/name body". The first space-separated word, minus its first character, becomes
	/// personalChatObjName. The rest, with leading spaces trimmed, goes through keyword
	/// replacement. For example, "/abc  hi there" sets the name to "abc" and returns the replaced
	/// form of "hi there".
	/// </summary>
	private string analysPersonalInputText(string text)
	{
		string[] words = text.Split(new char[]
		{
			' '
		});
		PVZ_WindowChat.personalChatObjName = words[0];
		PVZ_WindowChat.personalChatObjName = PVZ_WindowChat.personalChatObjName.Remove(0, 1);
		string body = text.Remove(0, words[0].Length);
		body = body.TrimStart(new char[]
		{
			' '
		});
		return KeyWordKit.replaceKeyWords(body);
	}

	/// <summary>
	/// Needs a chat manager and a server connection. Without a connection it shows a warning and
	/// starts a login instead of sending, and the text stays in the field.
	/// </summary>
	private void Submit()
	{
		if (this.cm == null)
		{
			Debug.LogError("chatmanager is null..");
			return;
		}
		this.currentInputText = this.input.text;
		Debug.LogError("============" + PVZ_WindowChatManager.isConnectToChatServer.ToString());
		if (!PVZ_WindowChatManager.isConnectToChatServer)
		{
			this.AddWarningMessageButton(PVZ_XML_manager.getLanguageByName("@friends19"));
			PVZ_WindowChatManager.Login();
			return;
		}
		if (this.currentChannel == PVZ_WindowChat.InputChannel.personal)
		{
			if (this.currentInputText == string.Empty)
			{
				this.AddWarningMessageButton(PVZ_XML_manager.getLanguageByName("@PersonalChat3"));
				return;
			}
			// Personal text must start with '/' and be at least two characters long. For example,
			// "/a" passes, while "/" and "a b" show the warning.
			if (this.currentInputText[0] != '/' || this.currentInputText.Length < 2)
			{
				this.AddWarningMessageButton(PVZ_XML_manager.getLanguageByName("@PersonalChat3"));
				return;
			}
			this.currentInputText = this.analysPersonalInputText(this.currentInputText);
			// Refuses to send when the parsed target equals the player's own nickname.
			if (PVZ_WindowChat.personalChatObjName == game_manager.Player.NickName)
			{
				this.AddWarningMessageButton(PVZ_XML_manager.getLanguageByName("@PersonalChatObjError2"));
				return;
			}
			this.cm.SendPrivateMessage(this.currentInputText, PVZ_WindowChat.personalChatObjName, true);
			// Leaves "/name " in the field so the next message goes to the same target.
			this.input.text = "/" + PVZ_WindowChat.personalChatObjName + " ";
		}
		else
		{
			// The field is cleared before the grade check, so refused world text is not kept.
			this.input.text = string.Empty;
			// Only grade 6 and above can send world messages. Keyword replacement runs just before
			// sending.
			if (game_manager.Player.grade > 5)
			{
				this.currentInputText = KeyWordKit.replaceKeyWords(this.currentInputText);
				this.cm.SendWorldMessage(this.currentInputText);
			}
			else
			{
				this.AddWarningMessageButton(PVZ_XML_manager.getLanguageByName("@PersonalChatObjError1"));
			}
		}
	}

	/// <summary>
	/// Switches the input channel by matching the space-stripped entry against localized channel
	/// names. It also edits the "/name" prefix in the input field to fit the new channel.
	/// </summary>
	public void OnSelectionChange(string item)
	{
		item = item.Replace(" ", string.Empty);
		if (item == PVZ_XML_manager.getLanguageByName("@PVZ_WindowChat0"))
		{
			this.currentChannel = PVZ_WindowChat.InputChannel.world;
			// Leaving personal strips the "/name" prefix and leading spaces. With no name known, a
			// lone "/" is cleared.
			if (PVZ_WindowChat.personalChatObjName != string.Empty)
			{
				this.input.text = this.input.text.Replace("/" + PVZ_WindowChat.personalChatObjName, string.Empty);
				this.input.text = this.input.text.TrimStart(new char[]
				{
					' '
				});
			}
			else if (this.input.text == "/")
			{
				this.input.text = string.Empty;
			}
		}
		else if (item == PVZ_XML_manager.getLanguageByName("@PVZ_WindowChat1"))
		{
			// With a known name, coming from world puts the prefix before the typed text. If
			// already on personal, the field is reset to just the prefix.
			if (PVZ_WindowChat.personalChatObjName != string.Empty)
			{
				if (this.currentChannel == PVZ_WindowChat.InputChannel.world)
				{
					this.input.text = "/" + PVZ_WindowChat.personalChatObjName + " " + this.input.text;
				}
				else if (this.currentChannel == PVZ_WindowChat.InputChannel.personal)
				{
					MonoBehaviour.print(PVZ_WindowChat.personalChatObjName);
					this.input.text = "/" + PVZ_WindowChat.personalChatObjName + " ";
				}
			}
			else if (this.currentChannel == PVZ_WindowChat.InputChannel.world)
			{
				if (this.input.text == string.Empty)
				{
					this.input.text = "/";
				}
				else if (this.input.text[0] != '/')
				{
					this.input.text = "/" + this.input.text;
				}
				else
				{
					this.input.text = this.input.text;
				}
			}
			this.currentChannel = PVZ_WindowChat.InputChannel.personal;
			MonoBehaviour.print("personal channel");
		}
	}

	/// <summary>
	/// Builds an NGUI color-tagged line. World: [channel][sender]:text. Personal, when the sender
	/// id equals the local player's Id: uses getDesc in place of the sender, between localized
	/// phrases. Personal from anyone else: the sender's name. System: [channel]text. Any other type
	/// gives an empty string.
	/// </summary>
	public string FormatChatMessage(Message msg)
	{
		string text = string.Empty;
		if (msg.getType() == Message.WORLD)
		{
			text += "[FFFFFF][";
			text += PVZ_XML_manager.getLanguageByName("@PVZ_WindowChat0");
			text += "][";
			text += msg.getSrc();
			text += "]:";
			text += msg.getText();
		}
		else if (msg.getType() == Message.PERSONAL)
		{
			if (msg.getSrcID() == game_manager.Player.Id.ToString())
			{
				text += "[ff0aff][";
				text += PVZ_XML_manager.getLanguageByName("@PVZ_WindowChat1");
				text += "]";
				text += PVZ_XML_manager.getLanguageByName("@PersonalChat0");
				text += "[";
				text += msg.getDesc();
				text += "]";
				text += PVZ_XML_manager.getLanguageByName("@PersonalChat2");
				text += msg.getText();
			}
			else
			{
				text += "[ff0aff][";
				text += PVZ_XML_manager.getLanguageByName("@PVZ_WindowChat1");
				text += "][";
				text += msg.getSrc();
				text += "]";
				text += PVZ_XML_manager.getLanguageByName("@PersonalChat1");
				text += PVZ_XML_manager.getLanguageByName("@PersonalChat2");
				text += msg.getText();
			}
		}
		else if (msg.getType() == Message.SYSTEM)
		{
			text += "[f6ff00][";
			text += PVZ_XML_manager.getLanguageByName("@PVZ_WindowChat2");
			text += "]";
			text += msg.getText();
		}
		return text;
	}

	/// <summary>
	/// Sets the scroll bar to 0, then to 1 when the draggable panel reports it can move vertically.
	/// A short list stays at 0 and a long one goes to the other end.
	/// </summary>
	private void UpdateUITable()
	{
		if (this.scroll == null)
		{
			return;
		}
		this.scroll.scrollValue = 0f;
		if (this.textFieldPanel.shouldMoveVertically)
		{
			this.scroll.scrollValue = 1f;
		}
	}

	/// <summary>
	/// Creates the player info window once and reuses it. Each call hides the menu, loads the new
	/// info and shows the window.
	/// </summary>
	private void OpenPlayerInfoWindow(samplePlayerInfo playerInfo)
	{
		if (this.playerInfoWindow == null)
		{
			GameObject window = NGUI_manager.openWindow("PVZ_WindowSamplePlayerInfo", this.pvz_windowchat);
			this.playerInfoWindow = window.GetComponent<PVZ_WindowSamplePlayerInfo>();
		}
		this.HideMenu();
		this.playerInfoWindow.init(playerInfo);
		this.playerInfoWindow.showWindow();
	}

	/// <summary>
	/// Handles two replies, told apart by node ID and description. User info opens the info window.
	/// An AddFriend reply whose text is "true" shows a success box and closes the menu. Other
	/// replies only reach the base handler.
	/// </summary>
	public override void Event_NetMessage(PVZ_netNode_ctrl netNode, net_state state)
	{
		base.Event_NetMessage(netNode, state);
		if (!this.checkReturnData(netNode))
		{
			return;
		}
		if (netNode.ID == 777 && netNode.description == "getuserinfo")
		{
			samplePlayerInfo playerInfo = PVZ_jsonManager.MapToSamplePlayerInfo(netNode.netNode.text);
			this.OpenPlayerInfoWindow(playerInfo);
		}
		if (netNode.ID == 778 && netNode.description == "AddFriend" && netNode.netNode.text == "true")
		{
			NGUI_manager.openWindow("PVZ_messagebox_lineError", null).GetComponent<PVZ_messagebox_errorLine>().startError(PVZ_XML_manager.getLanguageByName("@AddFriendSuccess"));
			this.HideMenu();
		}
	}

	/// <summary>
	/// Loads the keyword list that KeyWordKit.replaceKeyWords uses in Submit and
	/// analysPersonalInputText.
	/// </summary>
	private void initKeyWords()
	{
		KeyWordKit.setString(PVZ_WindowChatManager.GetKeyWordsFromXML());
		this.HavaInitKeyWords = true;
	}
}

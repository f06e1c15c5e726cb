/*
 * Picks a chat server and keeps trying to log in to it. initChatServer matches the game server
 * path against two known hosts, or else parses chatServerAddress as host:port; it also resets the
 * retry clock. Login connects at once the first time, then at most once per 10 seconds. Update
 * calls Login while not connected once 60 seconds have passed since the last attempt. All of this
 * state is static and shared by every instance.
 */
using System;
using System.Xml;
using UnityEngine;

public class PVZ_WindowChatManager : pvz_monobase
{
	public class ChatServerInfo
	{
		public int httpPort;

		public int tcpPort;

		public string address;

		public string field;

		public ChatServerInfo(string field, string address, int httpPort, int tcpPort)
		{
			this.field = field;
			this.address = address;
			this.httpPort = httpPort;
			this.tcpPort = tcpPort;
		}
	}

	private static PVZ_WindowChatManager.ChatServerInfo phone = new PVZ_WindowChatManager.ChatServerInfo("phone.game.example", "203.0.113.7", 9913, 9912);

	private static PVZ_WindowChatManager.ChatServerInfo diduan = new PVZ_WindowChatManager.ChatServerInfo("diduan.phone.test.game.example", "203.0.113.8", 9911, 9910);

	private static PVZ_WindowChatManager.ChatServerInfo current = null;

	public static PVZ_buttonChatIcon chatIcon;

	public static ChatManager chatManager;

	public static bool chatWindowState = false;

	/// <summary>
	/// Starts far above any Time.time, so Update makes no attempt until initChatServer sets it.
	/// </summary>
	private static float lastConnectTime = 999999f;

	public static bool isConnectToChatServer = false;

	public static bool isFirstConnect = true;

    public PVZ_WindowChatManager()
    {
    }

    public static void initChatServer()
	{
		PVZ_WindowChatManager.lastConnectTime = Time.time;
		PVZ_WindowChatManager.isFirstConnect = true;
		if (PVZ_networkManager.ServerPath.Contains(PVZ_WindowChatManager.phone.field))
		{
			PVZ_WindowChatManager.current = PVZ_WindowChatManager.phone;
		}
		else if (PVZ_networkManager.ServerPath.Contains(PVZ_WindowChatManager.diduan.field))
		{
			PVZ_WindowChatManager.current = PVZ_WindowChatManager.diduan;
		}
		else
		{
			if (PVZ_networkManager.chatServerAddress == null)
			{
				// A missing or empty address leaves current unchanged and skips login.
				return;
			}
			if (PVZ_networkManager.chatServerAddress == string.Empty)
			{
				return;
			}
			string[] hostAndPort = PVZ_networkManager.chatServerAddress.Split(new char[]
			{
				':'
			});
			// Exactly one colon is required: for example host:9912 gives tcpPort 9912, while a
			// bare host or an address with more colons is ignored.
			if (hostAndPort.Length != 2)
			{
				return;
			}
			try
			{
				string address = hostAndPort[0];
				int tcpPort = int.Parse(hostAndPort[1]);
				// Only this fallback path logs in at once; the two known hosts wait for Update to
				// call Login.
				PVZ_WindowChatManager.current = new PVZ_WindowChatManager.ChatServerInfo("all", address, -1, tcpPort);
				PVZ_WindowChatManager.Login();
			}
			catch (Exception x)
			{
				PVZ_WindowChatManager.print("ChatServerError:" + x);
				// A non-numeric port lands here and clears the server, so Login does nothing.
				PVZ_WindowChatManager.current = null;
			}
		}
	}

	public static void Login()
	{
		if (PVZ_WindowChatManager.current == null)
		{
			return;
		}
		if (PVZ_WindowChatManager.chatManager == null)
		{
			return;
		}
		if (!PVZ_WindowChatManager.isConnectToChatServer)
		{
			if (PVZ_WindowChatManager.isFirstConnect)
			{
				PVZ_WindowChatManager.chatManager.Login(PVZ_WindowChatManager.current.address, PVZ_WindowChatManager.current.tcpPort);
				// The first attempt does not move lastConnectTime, so the 10-second throttle
				// counts from initChatServer.
				PVZ_WindowChatManager.isFirstConnect = false;
			}
			else if (Time.time - PVZ_WindowChatManager.lastConnectTime > 10f)
			{
				PVZ_WindowChatManager.lastConnectTime = Time.time;
				PVZ_WindowChatManager.chatManager.Login(PVZ_WindowChatManager.current.address, PVZ_WindowChatManager.current.tcpPort);
			}
			else
			{
				PVZ_WindowChatManager.print("Connect is going! pleast wait");
			}
		}
	}

	public static string[] GetKeyWordsFromXML()
	{
		XmlDocument xmlDocument = PVZ_XML_manager.LoadFileFormResources("xml/keywords");
		XmlElement documentElement = xmlDocument.DocumentElement;
		// The children of every method element are joined with no separator before splitting on
		// commas, so an empty file yields a single empty string.
		XmlNodeList elementsByTagName = documentElement.GetElementsByTagName("method");
		string text = string.Empty;
		foreach (XmlNode xmlNode in elementsByTagName)
		{
			if (xmlNode.HasChildNodes)
			{
				foreach (XmlNode child in xmlNode.ChildNodes)
				{
					text += child.InnerText.ToString();
				}
			}
		}
		return text.Split(new char[]
		{
			','
		});
	}

	private void Update()
	{
		if (!PVZ_WindowChatManager.isConnectToChatServer)
		{
			if (Time.time - PVZ_WindowChatManager.lastConnectTime > 60f)
			{
				PVZ_WindowChatManager.Login();
			}
		}
	}
}

// chat: the client's own transport against the chat server stand-in (the player's --chat on), the
// ports, the listener lists, the chat window and the chat manager's retries.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;

/// <summary>
/// Each test starts its own chat server: port 0 is passed in, and the port it actually bound is
/// read back from Chat.Port. Its log goes into chatLog, so assertions see only this test's traffic.
/// </summary>
public class ChatTests : GameTest, IDisposable
{
    /// <summary>
    /// The server's threads and the test thread both touch this writer, so the test reads it only
    /// through ChatLog(), which locks on it.
    /// </summary>
    readonly StringWriter chatLog = new StringWriter();
    readonly GameServer.ChatServer Chat;

    public ChatTests()
    {
        // The server is started before the address is set, so Chat.Port is already known when the
        // client's chat start reads chatServerAddress.
        Chat = new GameServer.ChatServer(0, chatLog);
        Chat.Start();
        // What the player's --chat 127.0.0.1:Q sets; the chat start reads it once the player's data is in.
        PVZ_networkManager.chatServerAddress = "127.0.0.1:" + Chat.Port;
    }

    /// <summary>Engine.Reset sends no OnDestroy: the link is closed and the chat statics reset here.</summary>
    public new void Dispose()
    {
        // The link and the timer centre are disposed before the server stops and before
        // base.Dispose. Each chat static below is then set back to the value a fresh start begins
        // from. Without this, the next test's chat manager would see a link that is already
        // connected, or no longer a first connect.
        TcpManager.instance.Dispose();
        TimerCenter.timerCenter.Dispose();
        Chat.Stop();
        PVZ_networkManager.chatServerAddress = string.Empty;
        PVZ_WindowChatManager.chatManager = null;
        PVZ_WindowChatManager.chatIcon = null;
        PVZ_WindowChatManager.chatWindowState = false;
        PVZ_WindowChatManager.isConnectToChatServer = false;
        PVZ_WindowChatManager.isFirstConnect = true;
        PVZ_WindowChat.messageSrcID = "0";
        // The private partner is put back to the same pair of values for every test, so a partner
        // picked in one test never carries into the next.
        PVZ_WindowChat.setPersonalChatObj("-9999", string.Empty);
        base.Dispose();
    }

    string ChatLog()
    {
        // The lock covers the whole ToString call, so a line the server is writing at that moment
        // is never half read.
        lock (chatLog) return chatLog.ToString();
    }

    /// <summary>Runs frames until the condition holds (frames another client caused arrive unannounced).</summary>
    void Until(Func<bool> condition)
    {
        // Each round sleeps 10 ms of real time, so socket threads can deliver, and then runs 0.05
        // s of game time. The cap of 100 rounds allows about 1 s real and 5 s game time. If the
        // condition holds after round 3, the loop leaves after about 30 ms. The final assert fails
        // the test if the condition never held.
        for (int i = 0; i < 100 && !condition(); i++)
        {
            Thread.Sleep(10);
            Run("wait 0.05");
        }
        Assert.True(condition());
    }

    string Rows()
    {
        // Returns the message table's dump, one row per line, so tests count rows by splitting on
        // '\n' and matching text.
        return Run("show PVZ_WindowChat/messageTable");
    }

    /// <summary>
    /// Keeps only the last event it was given; each test reads it once, after the call it expects.
    /// </summary>
    class Listener : ActionListener
    {
        public ActionEvent heard;
        public void action(ActionEvent actionEvent) { heard = actionEvent; }
    }

    [Fact]
    public void TestSocketCertifiesLogsInAndSends()
    {
        // TestSocket reports through Console. The old writer is restored in finally, so a failing
        // run does not leave Console redirected for later tests.
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try { Run("wait 1", "open TestSocket", "wait 1"); }
        finally { Console.SetOut(console); }

        // Carriage returns are stripped so the joined "\n" text also matches where Console writes
        // "\r\n".
        Assert.Contains("certify success!\nlogin success\nsend message ok", printed.ToString().Replace("\r", ""));
        Assert.Contains("certify id=1601 name=Tester", ChatLog());
        Assert.Contains("send world \"浣犲ソ\"", ChatLog());
    }

    [Fact]
    public void PortsTakeTheServersFrames()
    {
        // One second of game time lets the chat start read the address, connect and certify before
        // the asserts.
        Run("wait 1");
        Assert.True(PVZ_WindowChatManager.isConnectToChatServer);
        // A ping of 0 or more shows that a round trip on the link has completed.
        Assert.True(TcpManager.connect.getPing() >= 0);
        Until(() => ChatLog().Contains("in  echo back \"echo Ann\""));

        // An access the server has no handler for comes back on the offline port, and fails.
        Listener listener = new Listener();
        // The reply is expected to come back to the listener as a failed ActionEvent whose
        // parameter is the exception.
        DataAccessHandler.instance.access(TcpManager.connect, 999, new ByteBuffer(), new ActionEvent(listener, "x"));
        Run("wait 0.1");
        Assert.False(listener.heard.isOK());
        Assert.IsType<DataAccessException>(listener.heard.parameter);

        // A whisper while the window is closed marks the icon and waits in the window's lists.
        using (ChatPeer bob = new ChatPeer(Chat.Port, "8", "Bob")) bob.Whisper("Ann", "yo");
        // Until is used because the relayed whisper reaches the client on no frame the test can
        // predict.
        Until(() => Run("show PVZ_buttonChatIcon").Contains("messageMark"));
        Assert.Contains("label=\"[ff0aff][Private][Bob] to you: yo\"", Run("click PVZ_buttonChatIcon", "wait 0.1", "show PVZ_WindowChat/messageTable"));
        Assert.DoesNotContain("messageMark", Run("show PVZ_buttonChatIcon"));
    }

    /// <summary>
    /// Records every call made through the DChangeListener proxy as "name:args", leaving out the
    /// first argument (the source), and returns null for every call. The calls list is static and
    /// shared by all proxies, so the test clears it before each check.
    /// </summary>
    public class Heard : DispatchProxy
    {
        public static readonly List<string> calls = new List<string>();
        public string name;

        protected override object Invoke(MethodInfo method, object[] args)
        {
            calls.Add(name + ":" + string.Join(",", args.Skip(1)));
            return null;
        }
    }

    /// <summary>
    /// DispatchProxy.Create returns the Heard instance typed as the interface, so the cast is what
    /// gives the proxy its name.
    /// </summary>
    static DChangeListener Make(string name)
    {
        DChangeListener listener = DispatchProxy.Create<DChangeListener, Heard>();
        ((Heard)(object)listener).name = name;
        return listener;
    }

    [Fact]
    public void ListenerListsTellEveryListenerLastAddedFirst()
    {
        DChangeListenerList list = new DChangeListenerList();
        list.addListener(Make("a"));
        list.addListener(Make("b"));
        // Every overload named change is called. Its first argument is "src", object parameters
        // get "o" plus their index, and the others get their index converted to the parameter
        // type. For a change(object, int, object), the args are "src", 1, "o2", and the expected
        // calls are "b:1,o2" then "a:1,o2".
        foreach (MethodInfo change in typeof(DChangeListenerList).GetMethods().Where(m => m.Name == "change"))
        {
            ParameterInfo[] ps = change.GetParameters();
            object[] args = ps.Select((p, i) => i == 0 ? "src" : p.ParameterType == typeof(object) ? "o" + i : Convert.ChangeType(i, p.ParameterType)).ToArray();
            Heard.calls.Clear();
            change.Invoke(list, args);
            string values = string.Join(",", args.Skip(1));
            // The listener added last is told first.
            Assert.Equal(new[] { "b:" + values, "a:" + values }, Heard.calls);
        }

        // A link's listeners, each once however often added, hear that it could not be made.
        Chat.Stop();
        Connect connect = new Connect("127.0.0.1", Chat.Port);
        DChangeListener first = Make("first");
        connect.addListener(first);
        connect.addListener(Make("second"));
        // first is added a second time, yet the expected list holds it once.
        connect.addListener(first);
        Heard.calls.Clear();
        connect.open();
        // connect.update is called on the test thread. The listeners are heard through it, so
        // polling only waits would never see a call. The cap is about 2 s of real time.
        for (int i = 0; i < 200 && Heard.calls.Count == 0; i++) { Thread.Sleep(10); connect.update(); }
        Assert.Equal(new[] { "second:2", "first:2" }, Heard.calls);
    }

    [Fact]
    public void WindowSendsWorldAndPrivateMessages()
    {
        using ChatPeer bob = new ChatPeer(Chat.Port, "8", "Bob");
        Run("wait 1", "click PVZ_buttonChatIcon", "wait 0.5");
        Assert.Contains("welcome label=\"Welcome to the chat of", Run("show PVZ_WindowChat/textFieldPanel"));

        // The masked word is already masked in the server's log line as well as in the row.
        Run("type PVZ_WindowChat/input hello rude", "click PVZ_WindowChat/ButtonSubmit", "wait 0.1");
        Assert.Contains("send world \"hello ***\"", ChatLog());
        // Row names start with their index, so the first row of the table is
        // "1PVZ_ButtonNormalChatMessage".
        Assert.Contains("1PVZ_ButtonNormalChatMessage [button]", Rows());
        Assert.Contains("label=\"[FFFFFF][World][Ann]:hello ***\"", Rows());

        // "/Bob hi" splits into the partner Bob and the text "hi". Afterwards the input keeps
        // "/Bob ", ready for the next private line.
        Run("select PVZ_WindowChat/PopupList Private", "type PVZ_WindowChat/input /Bob hi", "click PVZ_WindowChat/ButtonSubmit", "wait 0.1");
        Assert.Contains("send private name=Bob \"hi\"", ChatLog());
        Assert.Contains("label=\"[ff0aff][Private]You to[Bob]: hi\"", Rows());
        Assert.Contains("input input=\"/Bob \"", Run("show PVZ_WindowChat/input"));

        // The personal channel lists only whispers.
        Run("click PVZ_WindowChat/ButtonPersonal", "wait 0.1");
        Assert.DoesNotContain("[World]", Rows());
        Assert.Contains("[Private]", Rows());

        // A name opens the menu with that player as the private partner; a non-friend can be added.
        Run("click PVZ_WindowChat/messageTable/1PVZ_ButtonNormalChatMessage/ButtonNameCollider");
        Assert.Equal("Ann", PVZ_WindowChat.personalChatObjName);
        Assert.Contains("buttonAddFriends [button]", Run("show PVZ_WindowChat/menu"));
        Run("click PVZ_WindowChat/menu/CloseMenu");
        Assert.DoesNotContain("buttonAddFriends", Run("show PVZ_WindowChat"));

        Run("click PVZ_WindowChat/messageTable/1PVZ_ButtonNormalChatMessage/ButtonNameCollider", "click PVZ_WindowChat/menu/ButtonPersonalChat");
        Assert.Contains("input input=\"/Ann \"", Run("show PVZ_WindowChat/input"));
    }

    [Fact]
    public void FullWorldTableKeepsItsRowsWhenAWhisperArrives()
    {
        using ChatPeer bob = new ChatPeer(Chat.Port, "8", "Bob");
        Run("wait 1", "click PVZ_buttonChatIcon", "wait 0.5", "click PVZ_WindowChat/ButtonWorld");
        // A limit of two rows means messages a and b fill the world table. The whisper then
        // arrives while the world channel is shown.
        Window<PVZ_WindowChat>("PVZ_WindowChat").maxEntries = 2;
        Run("type PVZ_WindowChat/input a", "click PVZ_WindowChat/ButtonSubmit", "type PVZ_WindowChat/input b", "click PVZ_WindowChat/ButtonSubmit");
        Until(() => Rows().Contains("]:b"));
        bob.Whisper("Ann", "yo");
        // The real-time sleep gives the relayed whisper time to reach the client's socket before
        // the game frames run.
        Thread.Sleep(100);
        Run("wait 0.3");
        Assert.Contains("]:a\"", Rows());
        // Exactly two message rows remain: the whisper took no place in the full world table, and
        // a was not pushed out.
        Assert.Equal(2, Rows().Split('\n').Count(l => l.Contains("PVZ_ButtonNormalChatMessage")));
    }

    [Fact]
    public void NameMenuSendsAFriendRequestForThatPlayer()
    {
        // The friend-add call is answered with "true". The request must carry id=8, the id Bob was
        // created with.
        Reply("pvz/index.php/friend/add", "true");
        using ChatPeer bob = new ChatPeer(Chat.Port, "8", "Bob");
        Run("wait 1", "click PVZ_buttonChatIcon", "wait 0.5");
        bob.Whisper("Ann", "yo");
        Until(() => Rows().Contains("to you: yo"));
        Run("click PVZ_WindowChat/messageTable/1PVZ_ButtonNormalChatMessage/ButtonNameCollider", "click PVZ_WindowChat/menu/buttonAddFriends", "wait 0.5");
        Assert.Contains("GET /pvz/index.php/friend/add?id=8&", ServerLog.ToString());
        Assert.Contains("errorLabel label=\"Friend request sent.\"", Run("show PVZ_messagebox_lineError"));
        Assert.DoesNotContain("buttonAddFriends", Run("show PVZ_WindowChat"));
    }

    [Fact]
    public void PlayerInfoReplyOpensTheShortInfoWindow()
    {
        Run("wait 1", "open PVZ_WindowChat", "wait 0.5");
        Reply("chat/userinfo", "{\"nickname\":\"Bob\",\"grade\":\"9\",\"rank\":\"3\",\"face\":\"\"}");
        // The node list is cleared so that only the userinfo request runs. Its JSON reply fills
        // the info window, opened with the chat window as the node's owner.
        PVZ_networkManager.CleanNetNodeList();
        PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(Window<PVZ_WindowChat>("PVZ_WindowChat"), "getuserinfo", 777, PVZ_networkManager.ServerPath + "/chat/userinfo"));
        PVZ_networkManager.beginNetNodeList();
        Run("wait 0.5");
        Assert.Contains("nicknameLabel label=\"Bob\"", Run("show PVZ_WindowSamplePlayerInfo"));
    }

    [Fact]
    public void NoServerWarnsAndSubmitRetriesAfterTenSeconds()
    {
        // The server stops before the first wait, so the very first connect fails and the warning
        // is written once.
        Chat.Stop();
        Run("wait 1", "open PVZ_WindowChat", "wait 0.5");
        Assert.Single(Rows().Split('\n'), l => l.Contains("[dc143c]Could not connect to the chat server."));

        Run("type PVZ_WindowChat/input hello", "click PVZ_WindowChat/ButtonSubmit", "wait 0.1");
        Assert.Contains("[dc143c]Not connected to the chat server; connecting again.", Rows());
        // A submit while offline adds the "connecting again" row, but no second failure yet.
        Assert.Single(Rows().Split('\n'), l => l.Contains("Could not connect"));

        // Only after 10 s does a submit make a new attempt, and it fails again, giving a second
        // warning row.
        Run("wait 10", "click PVZ_WindowChat/ButtonSubmit", "wait 0.1");
        Assert.Equal(2, Rows().Split('\n').Count(l => l.Contains("Could not connect")));
    }

    [Fact]
    public void LostLinkIsMadeAgainAndTheNextMessageSent()
    {
        Run("wait 1", "click PVZ_buttonChatIcon", "wait 0.5");
        Chat.Stop();
        using GameServer.ChatServer again = new GameServer.ChatServer(Chat.Port, chatLog);
        again.Start();
        Until(() => !PVZ_WindowChatManager.isConnectToChatServer);
        // After the 10 s wait, the first submit makes the link again, and the second one, 0.5 s
        // later, sends the text still in the input.
        Run("wait 10", "type PVZ_WindowChat/input hello", "click PVZ_WindowChat/ButtonSubmit", "wait 0.5", "click PVZ_WindowChat/ButtonSubmit", "wait 0.1");
        Assert.Contains("send world \"hello\"", ChatLog());
        Assert.Contains("label=\"[FFFFFF][World][Ann]:hello\"", Rows());
    }

    [Fact]
    public void RefusedLoginStaysOfflineAndReconnectsAfterAMinute()
    {
        // The first login is refused with this message. Refuse(211, null) below lets the later
        // login through, as the asserts show.
        Chat.Refuse(211, "login refused");
        Run("wait 1");
        Assert.False(PVZ_WindowChatManager.isConnectToChatServer);
        Assert.Contains("error \"login refused\"", ChatLog());

        Chat.Refuse(211, null);
        // Still offline 55 s after the refusal but connected by 61 s, so the retry falls in that
        // window. The log then holds two certify lines.
        Run("wait 55");
        Assert.False(PVZ_WindowChatManager.isConnectToChatServer);
        Run("wait 6");
        Assert.True(PVZ_WindowChatManager.isConnectToChatServer);
        Assert.Equal(2, ChatLog().Split('\n').Count(l => l.Contains(" certify id=7 name=Ann")));
    }

    [Fact]
    public void WhisperToANameNotLoggedInShowsTheServersAnswer()
    {
        Run("wait 1", "open PVZ_WindowChat", "wait 0.5");
        Run("select PVZ_WindowChat/PopupList Private", "type PVZ_WindowChat/input /Zed hi", "click PVZ_WindowChat/ButtonSubmit", "wait 0.1");
        Assert.Contains("label=\"[dc143c]Zed is not online\"", Rows());
    }

    [Fact]
    public void InputRulesRefuseBeforeSending()
    {
        // All three refusals below happen on the client, which the final assert checks by finding
        // no send line at all.
        Run("wait 1", "open PVZ_WindowChat", "wait 0.5", "select PVZ_WindowChat/PopupList Private");
        Run("type PVZ_WindowChat/input hello", "click PVZ_WindowChat/ButtonSubmit");
        Assert.Contains("[dc143c]Type /name and your message to talk to one player.", Rows());
        Run("type PVZ_WindowChat/input /Ann hi", "click PVZ_WindowChat/ButtonSubmit");
        Assert.Contains("[dc143c]You cannot talk to yourself.", Rows());

        // Grade 5 is one below the grade 6 the world channel needs.
        game_manager.Player.grade = 5;
        Run("select PVZ_WindowChat/PopupList World", "type PVZ_WindowChat/input hello", "click PVZ_WindowChat/ButtonSubmit", "wait 0.1");
        Assert.Contains("[dc143c]You can talk in the world channel from grade 6.", Rows());
        Assert.DoesNotContain(" send ", ChatLog());
    }
}

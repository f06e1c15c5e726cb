// The start's scene and command interpreter: what the game's first scene holds, and the typed
// commands (open, click, press, release, drag, type, select, wait, show, quit) that play the
// screen's part. The tests drive it in-process.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public class Interpreter
{
    private readonly TextWriter output;

    public Interpreter(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>
    /// The server settings come first, then the scene: the camera with UICamera, the UI root, the
    /// audio object, the debug tools, the game manager, which starts the game, and the chat start;
    /// wait awaits the chat start and the chat link's work in flight.
    /// </summary>
    public void Start(string server, string chat)
    {
        PVZ_networkManager.ServerPath = server.TrimEnd('/');
        PVZ_networkManager.chatServerAddress = chat ?? string.Empty;
        ServerSettings();

        GameObject camera = new GameObject("Camera", typeof(Camera), typeof(UICamera));
        // The UI root's units are screen pixels, as NGUI's UIRoot makes them.
        camera.GetComponent<Camera>().orthographicSize = Screen.height / 2f;
        GameObject root = new GameObject("UIRoot", typeof(UIRoot));
        NGUI_manager.UIScaleRoot = root;
        GameObject audio = new GameObject("audio", typeof(audio_ctrl));
        game_manager.audioManager = audio;
        new GameObject("DebugToolManager", typeof(DebugToolManager));
        new GameObject("game_manager", typeof(game_manager));
        ChatStart chatStart = new GameObject("ChatStart", typeof(ChatStart)).GetComponent<ChatStart>();
        Engine.busy = () => (chatStart != null && chatStart.pending) || TcpManager.instance.isBusy();
        Engine.Frame(0f);
    }

    /// <summary>
    /// The settings that name the server: the server's name in the settings window, the sign-in
    /// SDK's nickname check (a path on the server, with a query) and the debug server chooser's
    /// entries: the whole host, and its end from the first dot, which takes the typed "127".
    /// </summary>
    private static void ServerSettings()
    {
        string host = new Uri(PVZ_networkManager.ServerPath).Authority;
        PVZ_ChooseServer.chooseServerName = host;
        Android_SDK_Manager.verifyUrl = PVZ_networkManager.ServerPath + "/pvz/index.php/sdk/verify?platform=android";
        UIPopupList servers = (Resources.Load("WindowChooseServerPathForDebug") as GameObject).GetComponent<WindowChooseServerPathForDebug>().popupList;
        servers.items.Clear();
        servers.items.Add(host);
        if (host.IndexOf('.') > 0) servers.items.Add(host.Substring(host.IndexOf('.')));
        servers.selection = host;
    }

    /// <summary>
    /// Runs one command line; false after quit.
    /// </summary>
    public bool Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string arg = words.Length > 1 ? words[1] : null;
        string rest = words.Length > 2 ? words[2] : string.Empty;
        if (words[0] != "type" && words[0] != "select" && words[0] != "drag" && rest.Length > 0)
        {
            arg += " " + rest;
        }
        switch (words[0])
        {
            case "open":
                if (NGUI_manager.openWindow(arg, null) == null) output.WriteLine("no window " + arg);
                break;
            case "click":
                Click(arg);
                break;
            case "press":
            case "release":
                if (!UICamera.Press(Find(arg), words[0] == "press")) output.WriteLine("nothing to press at " + arg);
                break;
            case "drag":
                string[] d = (arg + " " + rest).Split(' ');
                arg = string.Join(" ", d, 0, d.Length - 2);
                if (!UICamera.Drag(Find(arg), new Vector2(Number(d[d.Length - 2]), Number(d[d.Length - 1])))) output.WriteLine("nothing to drag at " + arg);
                break;
            case "type":
                GameObject input = Find(arg);
                if (input == null || input.GetComponent<UIInput>() == null) output.WriteLine("no input at " + arg);
                else input.GetComponent<UIInput>().Submit(rest);
                break;
            case "select":
                GameObject popup = Find(arg);
                if (popup == null || popup.GetComponent<UIPopupList>() == null) output.WriteLine("no list at " + arg);
                else popup.GetComponent<UIPopupList>().selection = rest;
                break;
            case "wait":
                Engine.Run(Number(arg));
                break;
            case "show":
                GameObject top = arg == null ? NGUI_manager.UIScaleRoot : Find(arg);
                if (top == null) output.WriteLine("nothing at " + arg);
                else Show(top.transform, 0);
                break;
            case "quit":
                return false;
            default:
                output.WriteLine("unknown command " + words[0]);
                break;
        }
        return true;
    }

    public void Quit()
    {
        Engine.Quit();
    }

    /// <summary>
    /// A button that the window knows only by its name, and that its prefab does not hold, is
    /// clicked through the window's buttonEventBase, as NGUI_buttonBase's click would do.
    /// </summary>
    private void Click(string path)
    {
        GameObject go = Find(path);
        if (go != null)
        {
            if (!UICamera.Click(go)) output.WriteLine("nothing to click at " + path);
            return;
        }
        int slash = path.LastIndexOf('/');
        GameObject owner = slash > 0 ? Find(path.Substring(0, slash)) : null;
        NGUI_windowBase window = owner == null ? null : owner.GetComponent<NGUI_windowBase>();
        if (window == null || !owner.activeInHierarchy) output.WriteLine("nothing to click at " + path);
        else window.buttonEventBase(path.Substring(slash + 1));
    }

    /// <summary>
    /// Where several children share a name (a dialog opened again while the closed one stays),
    /// the active one is taken, as on screen.
    /// </summary>
    private static GameObject Find(string path)
    {
        if (string.IsNullOrEmpty(path)) return null;
        Transform t = NGUI_manager.UIScaleRoot.transform;
        foreach (string name in path.Split('/'))
        {
            Transform next = null;
            for (int i = 0; i < t.childCount; i++)
            {
                Transform child = t.GetChild(i);
                if (child.name == name && (next == null || (!next.gameObject.activeSelf && child.gameObject.activeSelf))) next = child;
            }
            if (next == null) return null;
            t = next;
        }
        return t.gameObject;
    }

    private static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// One line an active object, indented by depth, with what its widgets hold.
    /// </summary>
    private void Show(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf) return;
        StringBuilder line = new StringBuilder(new string(' ', depth * 2)).Append(t.name);
        UIPanel panel = t.GetComponent<UIPanel>();
        if (panel != null && !panel.enabled) line.Append(" (hidden)");
        UILabel label = t.GetComponent<UILabel>();
        if (label != null) line.Append(" label=\"").Append(label.text).Append('"');
        UISprite sprite = t.GetComponent<UISprite>();
        if (sprite != null) line.Append(" sprite=").Append(sprite.spriteName);
        UIInput input = t.GetComponent<UIInput>();
        if (input != null) line.Append(" input=\"").Append(input.text).Append('"');
        UISlider slider = t.GetComponent<UISlider>();
        if (slider != null) line.Append(" slider=").Append(slider.sliderValue.ToString(CultureInfo.InvariantCulture));
        UIPopupList list = t.GetComponent<UIPopupList>();
        if (list != null) line.Append(" selection=\"").Append(list.selection).Append('"');
        Collider col = t.GetComponent<Collider>();
        if (col != null) line.Append(col.enabled ? " [button]" : " [button off]");
        output.WriteLine(line.ToString());
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
    }
}

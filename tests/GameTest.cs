// Test helper: a fresh scene for each test, built by the player's interpreter against the game
// server stand-in on a free loopback port, serving the reply files the test writes.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly StringWriter Screen = new StringWriter();
    protected readonly string Data = Directory.CreateTempSubdirectory("replies").FullName;
    protected readonly GameServer.Server Server;
    /// <summary>What the server stand-in printed: a line for each request, with the reply file used.</summary>
    protected readonly StringWriter ServerLog = new StringWriter();
    protected readonly Interpreter Player;

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.FilePath = Path.Combine(Data, "playerprefs.json");
        Server = new GameServer.Server(0, Data, TextWriter.Synchronized(ServerLog));
        Server.Start();
        Reply("pvz/index.php/default/user", "{\"Id\":7,\"NickName\":\"Ann\",\"grade\":12}");
        Player = new Interpreter(Screen);
        Player.Start("http://127.0.0.1:" + Server.Port, null);
    }

    /// <summary>Writes a reply file: amf/M.A for the amf api, else the path.</summary>
    protected void Reply(string file, string text)
    {
        string path = Path.Combine(Data, file);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }

    protected string Run(params string[] commands)
    {
        Screen.GetStringBuilder().Clear();
        foreach (string c in commands) Player.Execute(c);
        return Screen.ToString();
    }

    protected static T Window<T>(string name) where T : Component
    {
        Transform t = NGUI_manager.UIScaleRoot.transform.Find(name);
        return t == null ? null : t.GetComponent<T>();
    }

    public void Dispose()
    {
        Server.Stop();
        Engine.Reset();
        Directory.Delete(Data, true);
    }
}

// The start: builds the scene, runs frames in real time and reads commands from standard input.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

public static class Program
{
    public static int Main(string[] args)
    {
        // Used unless a "--server" pair appears in the arguments.
        string server = "http://127.0.0.1:8080";
        string chat = null;
        // Pairs are read by position, so a lone trailing flag is ignored and an unknown flag also
        // skips the word after it.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--server") server = args[i + 1];
            else if (args[i] == "--chat") chat = args[i + 1];
        }
        Interpreter player = new Interpreter(Console.Out);
        player.Start(server, chat);

        // Reading on its own thread keeps frames running while no command arrives, and
        // CompleteAdding marks the end of input.
        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        Stopwatch clock = Stopwatch.StartNew();
        while (true)
        {
            string line;
            // Waits at most 33 ms, so about 30 frames a second run when idle.
            if (lines.TryTake(out line, 33))
            {
                // A false result from Execute ends the loop and still reaches Quit.
                if (!player.Execute(line)) break;
            }
            else if (lines.IsCompleted)
            {
                break;
            }
            // Real time since the last frame, including the time spent executing a command.
            float dt = (float)clock.Elapsed.TotalSeconds;
            clock.Restart();
            UnityEngine.Engine.Frame(dt);
        }
        player.Quit();
        return 0;
    }
}

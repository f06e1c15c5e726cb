// Game server stand-in: the start program (arguments, the listening line, then runs until killed).
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 0;
            string data = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[i + 1], out port)) i++;
                else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
                else return Usage();
            }
            if (data == null || port < 0 || port > 65535) return Usage();

            Server server = new Server(port, data, Console.Out);
            server.Start();
            Console.Out.WriteLine("listening on http://127.0.0.1:" + server.Port);
            Console.Out.Flush();
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        static int Usage()
        {
            Console.Error.WriteLine("usage: GameServer --port P --data DIR   (P = 0 picks a free port)");
            return 2;
        }
    }
}

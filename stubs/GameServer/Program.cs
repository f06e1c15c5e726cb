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
            int chatPort = -1;
            string data = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[i + 1], out port)) i++;
                else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
                else if (args[i] == "--chat-port" && i + 1 < args.Length && int.TryParse(args[i + 1], out chatPort)) i++;
                else return Usage();
            }
            if (data == null || port < 0 || port > 65535 || chatPort > 65535) return Usage();

            Server server = new Server(port, data, Console.Out);
            server.Start();
            Console.Out.WriteLine("listening on http://127.0.0.1:" + server.Port);
            if (chatPort >= 0)
            {
                ChatServer chat = new ChatServer(chatPort, Console.Out);
                chat.Start();
                Console.Out.WriteLine("chat listening on 127.0.0.1:" + chat.Port);
            }
            Console.Out.Flush();
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        static int Usage()
        {
            Console.Error.WriteLine("usage: GameServer --port P --data DIR [--chat-port Q]   (P, Q = 0 pick a free port)");
            return 2;
        }
    }
}

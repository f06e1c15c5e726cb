// Chat server stand-in: TCP on 127.0.0.1 speaking the client's chat frames; it certifies, logs in and relays chat messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
    // A frame is an int byte count (big-endian) and that many bytes: an unsigned short port id, then the port's data.
    // Strings are UTF: an unsigned short byte count and the UTF-8 bytes. Ports (the client's TcpManager uses the same ids):
    //   1 access:  client -> int serial, int message id, data; answer -> int serial, bool ok, answer data or UTF error text
    //   2 echo:    sent once after a login; the client sends it back
    //   3 ping:    int code; answered with the same frame
    //   4 offline: a frame with an unknown port or message id comes back on it, whole
    //   5 chat message: ushort type, UTF src, srcId, desc, descId, text
    // Messages: 101 certify (UTF id, name, sign; the sign is not checked) -> UTF token; 211 login (UTF token, id, name,
    // bool) -> ok when the token is the one this link got; 1001 send (byte 2, UTF text: type 2 to every logged-in
    // link; byte 1, bool byId, UTF name or id, UTF text: type 3 to the target and the sender, an error answer when the
    // target is not logged in). Relays go out before the sender's answer. Every frame in and out is logged.
    public class ChatServer : IDisposable
    {
        const int AccessPort = 1, EchoPort = 2, PingPort = 3, OfflinePort = 4, ChatMessagePort = 5;

        readonly int requestedPort;
        readonly TextWriter log;
        readonly List<Client> clients = new List<Client>();
        readonly Dictionary<int, string> refusals = new Dictionary<int, string>();
        TcpListener listener;
        int tokens;

        public int Port { get; private set; }

        class Client
        {
            public int number;
            public TcpClient tcp;
            public NetworkStream stream;
            public string token;
            public bool loggedIn;
            public string id = "";
            public string name = "";
        }

        public ChatServer(int port, TextWriter log)
        {
            requestedPort = port;
            this.log = log ?? TextWriter.Null;
        }

        // Makes message 101, 211 or 1001 answer with that error text; null accepts it again. For tests.
        public void Refuse(int messageId, string error)
        {
            lock (refusals)
            {
                if (error == null) refusals.Remove(messageId);
                else refusals[messageId] = error;
            }
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, requestedPort);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Thread thread = new Thread(AcceptLoop);
            thread.IsBackground = true;
            thread.Name = "GameServer chat";
            thread.Start();
        }

        public void Stop()
        {
            TcpListener l = listener;
            listener = null;
            if (l != null) l.Stop();
            lock (clients)
            {
                foreach (Client c in clients) c.tcp.Close();
                clients.Clear();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        void AcceptLoop()
        {
            TcpListener l = listener;
            int count = 0;
            while (true)
            {
                TcpClient tcp;
                try { tcp = l.AcceptTcpClient(); }
                catch (Exception) { return; } // stopped
                tcp.NoDelay = true;
                Client client = new Client { number = ++count, tcp = tcp, stream = tcp.GetStream() };
                lock (clients) clients.Add(client);
                Log(client, "connected");
                Thread thread = new Thread(() => Serve(client));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        void Serve(Client client)
        {
            try
            {
                byte[] head = new byte[4];
                while (ReadFully(client.stream, head))
                {
                    int count = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
                    if (count < 2 || count > 1 << 20) break;
                    byte[] body = new byte[count];
                    if (!ReadFully(client.stream, body)) break;
                    Handle(client, new Reader(body));
                }
            }
            catch (Exception) { } // a broken link ends that client only
            lock (clients) clients.Remove(client);
            client.tcp.Close();
            Log(client, "closed");
        }

        void Handle(Client client, Reader frame)
        {
            int port = frame.UShort();
            if (port == PingPort)
            {
                Log(client, "in  ping " + frame.Int());
                Send(client, frame.All(), "ping answered");
            }
            else if (port == EchoPort)
            {
                Log(client, "in  echo back \"" + frame.Utf() + "\"");
            }
            else if (port == AccessPort)
            {
                int serial = frame.Int();
                int messageId = frame.Int();
                Access(client, frame, serial, messageId);
            }
            else
            {
                Log(client, "in  port " + port + " (unknown)");
                Offline(client, frame.All());
            }
        }

        void Access(Client client, Reader data, int serial, int messageId)
        {
            string refused;
            lock (refusals) refusals.TryGetValue(messageId, out refused);
            if (messageId == 101)
            {
                string id = data.Utf(), name = data.Utf(), sign = data.Utf();
                Log(client, "in  access " + serial + " certify id=" + id + " name=" + name + " sign=" + sign);
                if (refused != null) { Error(client, serial, refused); return; }
                client.token = "token" + Interlocked.Increment(ref tokens);
                Writer answer = Answer(serial, true);
                answer.Utf(client.token);
                Send(client, answer.Bytes(), "answer " + serial + " ok token=" + client.token);
            }
            else if (messageId == 211)
            {
                string token = data.Utf(), id = data.Utf(), name = data.Utf();
                bool flag = data.Bool();
                Log(client, "in  access " + serial + " login token=" + token + " id=" + id + " name=" + name + " " + flag);
                if (refused == null && (client.token == null || token != client.token)) refused = "unknown token";
                if (refused != null) { Error(client, serial, refused); return; }
                client.id = id;
                client.name = name;
                client.loggedIn = true;
                Writer echo = new Writer();
                echo.UShort(EchoPort);
                echo.Utf("echo " + name);
                Send(client, echo.Bytes(), "echo \"echo " + name + "\"");
                Send(client, Answer(serial, true).Bytes(), "answer " + serial + " ok");
            }
            else if (messageId == 1001)
            {
                int kind = data.Byte();
                if (kind == 2)
                {
                    string text = data.Utf();
                    Log(client, "in  access " + serial + " send world \"" + text + "\"");
                    if (refused == null && !client.loggedIn) refused = "not logged in";
                    if (refused != null) { Error(client, serial, refused); return; }
                    foreach (Client c in Clients())
                        if (c.loggedIn) Message(c, 2, client, "", "", text);
                }
                else
                {
                    bool byId = data.Bool();
                    string target = data.Utf(), text = data.Utf();
                    Log(client, "in  access " + serial + " send private " + (byId ? "id=" : "name=") + target + " \"" + text + "\"");
                    if (refused == null && !client.loggedIn) refused = "not logged in";
                    Client to = null;
                    foreach (Client c in Clients())
                        if (c.loggedIn && (byId ? c.id : c.name) == target) to = c;
                    if (refused == null && to == null) refused = target + " is not online";
                    if (refused != null) { Error(client, serial, refused); return; }
                    Message(to, 3, client, to.name, to.id, text);
                    if (to != client) Message(client, 3, client, to.name, to.id, text);
                }
                Send(client, Answer(serial, true).Bytes(), "answer " + serial + " ok");
            }
            else
            {
                Log(client, "in  access " + serial + " message " + messageId + " (unknown)");
                Writer back = new Writer();
                back.UShort(AccessPort);
                back.Int(serial);
                back.Int(messageId);
                back.Raw(data.Rest());
                Offline(client, back.Bytes());
            }
        }

        List<Client> Clients()
        {
            lock (clients) return new List<Client>(clients);
        }

        static Writer Answer(int serial, bool ok)
        {
            Writer w = new Writer();
            w.UShort(AccessPort);
            w.Int(serial);
            w.Bool(ok);
            return w;
        }

        void Error(Client client, int serial, string text)
        {
            Writer w = Answer(serial, false);
            w.Utf(text);
            Send(client, w.Bytes(), "answer " + serial + " error \"" + text + "\"");
        }

        void Offline(Client client, byte[] content)
        {
            Writer w = new Writer();
            w.UShort(OfflinePort);
            w.Raw(content);
            Send(client, w.Bytes(), "offline (returned)");
        }

        void Message(Client to, int type, Client from, string desc, string descId, string text)
        {
            Writer w = new Writer();
            w.UShort(ChatMessagePort);
            w.UShort(type);
            w.Utf(from.name);
            w.Utf(from.id);
            w.Utf(desc);
            w.Utf(descId);
            w.Utf(text);
            Send(to, w.Bytes(), "message type " + type + " from " + from.name + (desc.Length > 0 ? " to " + desc : "") + " \"" + text + "\"");
        }

        void Send(Client to, byte[] content, string what)
        {
            byte[] frame = new byte[content.Length + 4];
            frame[0] = (byte)(content.Length >> 24);
            frame[1] = (byte)(content.Length >> 16);
            frame[2] = (byte)(content.Length >> 8);
            frame[3] = (byte)content.Length;
            Buffer.BlockCopy(content, 0, frame, 4, content.Length);
            try
            {
                lock (to) to.stream.Write(frame, 0, frame.Length);
                Log(to, "out " + what);
            }
            catch (Exception) { to.tcp.Close(); }
        }

        void Log(Client client, string text)
        {
            lock (log)
            {
                log.WriteLine("chat #" + client.number + " " + text);
                log.Flush();
            }
        }

        static bool ReadFully(Stream s, byte[] data)
        {
            int done = 0;
            while (done < data.Length)
            {
                int n = s.Read(data, done, data.Length - done);
                if (n <= 0) return false;
                done += n;
            }
            return true;
        }

        class Reader
        {
            readonly byte[] data;
            int pos;
            public Reader(byte[] data) { this.data = data; }
            public byte[] All() { return data; }
            public byte[] Rest() { byte[] r = new byte[data.Length - pos]; Buffer.BlockCopy(data, pos, r, 0, r.Length); pos = data.Length; return r; }
            public int Byte() { Need(1); return data[pos++]; }
            public bool Bool() { return Byte() != 0; }
            public int UShort() { Need(2); int v = (data[pos] << 8) | data[pos + 1]; pos += 2; return v; }
            public int Int() { Need(4); int v = (data[pos] << 24) | (data[pos + 1] << 16) | (data[pos + 2] << 8) | data[pos + 3]; pos += 4; return v; }
            public string Utf() { int n = UShort(); Need(n); string s = Encoding.UTF8.GetString(data, pos, n); pos += n; return s; }
            void Need(int n) { if (pos + n > data.Length) throw new IOException("short frame"); }
        }

        class Writer
        {
            readonly MemoryStream ms = new MemoryStream();
            public byte[] Bytes() { return ms.ToArray(); }
            public void Raw(byte[] b) { ms.Write(b, 0, b.Length); }
            public void Bool(bool v) { ms.WriteByte((byte)(v ? 1 : 0)); }
            public void UShort(int v) { ms.WriteByte((byte)(v >> 8)); ms.WriteByte((byte)v); }
            public void Int(int v) { ms.WriteByte((byte)(v >> 24)); ms.WriteByte((byte)(v >> 16)); ms.WriteByte((byte)(v >> 8)); ms.WriteByte((byte)v); }
            public void Utf(string s) { byte[] b = Encoding.UTF8.GetBytes(s ?? ""); UShort(b.Length); Raw(b); }
        }
    }
}

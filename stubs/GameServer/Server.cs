// Game server stand-in: HTTP on 127.0.0.1 answering each request with a reply file from the data directory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    // A request to .../amf/api?m=M&a=A is answered with DIR/amf/M.A, any other path with DIR/<path>
    // (query ignored). No file, or a path outside DIR: 404 with an empty body. Each request is logged
    // as one line: "METHOD target -> file status".
    public class Server : IDisposable
    {
        readonly int requestedPort;
        readonly string root;
        readonly TextWriter log;
        TcpListener listener;

        public int Port { get; private set; }
        public string DataDir { get { return root; } }

        public Server(int port, string dataDir, TextWriter log)
        {
            requestedPort = port;
            root = Path.GetFullPath(dataDir).TrimEnd('/');
            this.log = log ?? TextWriter.Null;
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, requestedPort);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Thread thread = new Thread(AcceptLoop);
            thread.IsBackground = true;
            thread.Name = "GameServer http";
            thread.Start();
        }

        public void Stop()
        {
            TcpListener l = listener;
            listener = null;
            if (l != null) l.Stop();
        }

        public void Dispose()
        {
            Stop();
        }

        void AcceptLoop()
        {
            TcpListener l = listener;
            while (true)
            {
                TcpClient client;
                try { client = l.AcceptTcpClient(); }
                catch (Exception) { return; } // stopped
                Task.Run(() => Handle(client));
            }
        }

        void Handle(TcpClient client)
        {
            try
            {
                using (client)
                {
                    client.ReceiveTimeout = 10000;
                    client.SendTimeout = 10000;
                    NetworkStream net = client.GetStream();
                    Stream input = new BufferedStream(net);

                    string requestLine = ReadLine(input);
                    if (string.IsNullOrEmpty(requestLine)) return;
                    string[] parts = requestLine.Split(' ');
                    if (parts.Length < 2) return;
                    string method = parts[0];
                    string target = parts[1];

                    Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    string line;
                    while (!string.IsNullOrEmpty(line = ReadLine(input)))
                    {
                        int colon = line.IndexOf(':');
                        if (colon > 0) headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                    }
                    string value;
                    if (headers.TryGetValue("Expect", out value) && value.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                        Write(net, "HTTP/1.1 100 Continue\r\n\r\n");
                    SkipBody(input, headers);

                    string file;
                    byte[] body = Lookup(target, out file);
                    int status = body != null ? 200 : 404;
                    lock (log)
                    {
                        log.WriteLine(method + " " + target + " -> " + (file ?? "-") + " " + status);
                        log.Flush();
                    }

                    if (body != null)
                        Write(net, "HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
                            + body.Length + "\r\nConnection: close\r\n\r\n");
                    else
                        Write(net, "HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                    if (body != null) net.Write(body, 0, body.Length);
                    net.Flush();
                    client.Client.Shutdown(SocketShutdown.Send);
                }
            }
            catch (Exception) { } // a broken connection ends that request only
        }

        // The reply file's bytes, or null (404). file is the path tried, relative to the data directory,
        // or null when the request names none (empty, or outside the data directory).
        byte[] Lookup(string target, out string file)
        {
            file = null;
            int q = target.IndexOf('?');
            string path = Uri.UnescapeDataString(q < 0 ? target : target.Substring(0, q));
            string query = q < 0 ? "" : target.Substring(q + 1);

            string rel;
            if (path.EndsWith("/amf/api", StringComparison.Ordinal))
            {
                Dictionary<string, string> args = ParseQuery(query);
                string m, a;
                args.TryGetValue("m", out m);
                args.TryGetValue("a", out a);
                rel = "amf/" + m + "." + a;
            }
            else
                rel = path.TrimStart('/');

            string full;
            try { full = Path.GetFullPath(Path.Combine(root + "/", rel)).TrimEnd('/'); }
            catch (Exception) { return null; }
            if (!full.StartsWith(root + "/", StringComparison.Ordinal)) return null;
            file = full.Substring(root.Length + 1);
            try { return File.Exists(full) ? File.ReadAllBytes(full) : null; }
            catch (IOException) { return null; }
            catch (UnauthorizedAccessException) { return null; }
        }

        static Dictionary<string, string> ParseQuery(string query)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            foreach (string pair in query.Split('&'))
            {
                int eq = pair.IndexOf('=');
                string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                if (key.Length > 0 && !args.ContainsKey(key))
                    args[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return args;
        }

        // Reads the request body and drops it, so closing the socket does not reset the connection.
        static void SkipBody(Stream input, Dictionary<string, string> headers)
        {
            string value;
            if (headers.TryGetValue("Transfer-Encoding", out value) && value.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                while (true)
                {
                    string size = ReadLine(input);
                    if (size == null) return;
                    int semi = size.IndexOf(';');
                    long n = Convert.ToInt64((semi < 0 ? size : size.Substring(0, semi)).Trim(), 16);
                    if (n == 0)
                    {
                        while (!string.IsNullOrEmpty(ReadLine(input))) { } // trailers
                        return;
                    }
                    Skip(input, n);
                    ReadLine(input);
                }
            }
            long length;
            if (headers.TryGetValue("Content-Length", out value) && long.TryParse(value, out length))
                Skip(input, length);
        }

        static void Skip(Stream input, long count)
        {
            byte[] buffer = new byte[8192];
            while (count > 0)
            {
                int n = input.Read(buffer, 0, (int)Math.Min(buffer.Length, count));
                if (n <= 0) throw new IOException("connection closed in the body");
                count -= n;
            }
        }

        // One header line without its CRLF; null at the end of the stream.
        static string ReadLine(Stream input)
        {
            StringBuilder sb = new StringBuilder();
            while (true)
            {
                int b = input.ReadByte();
                if (b < 0) return sb.Length > 0 ? sb.ToString() : null;
                if (b == '\n') break;
                if (sb.Length > 65536) throw new IOException("header line too long");
                sb.Append((char)b);
            }
            if (sb.Length > 0 && sb[sb.Length - 1] == '\r') sb.Length--;
            return sb.ToString();
        }

        static void Write(Stream net, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            net.Write(bytes, 0, bytes.Length);
        }
    }
}

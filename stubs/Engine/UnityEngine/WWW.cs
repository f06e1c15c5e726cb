// Stand-in for UnityEngine's WWW and WWWForm: real HTTP GET/POST (and file:// reads) on a background task.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        internal static int inFlight;     // requests not finished yet
        internal static int completed;    // set when one finishes, cleared by the host's wait loop

        readonly string address;
        byte[] data = new byte[0];
        string body = "";
        string failure;
        volatile bool done;

        public WWW(string url) : this(url, (byte[])null) { }

        public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data) { }

        WWW(string url, byte[] postData)
        {
            address = url;
            Interlocked.Increment(ref inFlight);
            System.Threading.Tasks.Task.Run(() => Fetch(postData));
        }

        public string url { get { return address; } }
        public bool isDone { get { return done; } }
        /// <summary>
        /// Progress only ever jumps from 0 to 1 here, while Unity's WWW reports partial progress
        /// during a download.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
        public string error { get { return done ? failure : null; } }
        public byte[] bytes { get { return done ? data : new byte[0]; } }
        public string text { get { return done ? body : ""; } }

        /// <summary>
        /// Dispose does nothing here, so the background fetch runs to the end; Unity's Dispose
        /// aborts the request.
        /// </summary>
        public void Dispose() { }

        async System.Threading.Tasks.Task Fetch(byte[] postData)
        {
            try
            {
                if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = new Uri(address).LocalPath;
                    if (File.Exists(path)) data = File.ReadAllBytes(path);
                    else failure = "Couldn't open file " + path;
                }
                else
                {
                    HttpResponseMessage response;
                    if (postData == null) response = await client.GetAsync(address);
                    else
                    {
                        ByteArrayContent content = new ByteArrayContent(postData);
                        content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                        response = await client.PostAsync(address, content);
                    }
                    data = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
            body = Decode(data);
            done = true;
            Interlocked.Exchange(ref completed, 1);
            Interlocked.Decrement(ref inFlight);
        }

        // UTF-8 text without a byte order mark.
        internal static string Decode(byte[] data)
        {
            int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(data, skip, data.Length - skip);
        }

        // URL escaping as Unity does it: '+' for spaces, lower-case hex.
        public static string EscapeURL(string s)
        {
            if (s == null) return null;
            StringBuilder sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                char c = (char)b;
                if (c == ' ') sb.Append('+');
                else if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.') sb.Append(c);
                else sb.Append('%').Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }

    public class WWWForm
    {
        readonly List<string> fields = new List<string>();

        public void AddField(string fieldName, string value) { fields.Add(WWW.EscapeURL(fieldName) + "=" + WWW.EscapeURL(value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
    }
}

// Stand-in for UnityEngine's Resources: files under Root as TextAssets, prefabs made from scripts, blank art and sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] extensions = { ".xml", ".txt", ".json", ".bytes", "" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            Object asset;
            if (!cache.TryGetValue(path, out asset) || (!ReferenceEquals(asset, null) && asset.destroyed))
                cache[path] = asset = Find(path);
            return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>
        /// This stub unloads nothing, while Unity frees assets that nothing references any more and
        /// returns an AsyncOperation for the work.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        internal static void ClearCache() { cache.Clear(); }

        static Object Find(string path)
        {
            string last = path.Substring(path.LastIndexOf('/') + 1);
            foreach (string ext in extensions)
            {
                string file = Locate(path + ext);
                if (file == null) continue;
                byte[] data = File.ReadAllBytes(file);
                return new TextAsset { name = last, data = data, content = WWW.Decode(data) };
            }
            GameObject prefab = Prefabs.Build(last);
            if (prefab != null) return prefab;
            GameObject art = Prefabs.BuildArt(path);
            if (art != null) return art;
            // A texture/ or audio/ path that matched no file and no prefab still yields a blank
            // 64x64 texture or an empty clip here, whereas Unity returns null for an asset it
            // cannot find.
            if (path.ToLowerInvariant().Contains("texture/")) return new Texture2D(64, 64) { name = last };
            if (path.StartsWith("audio/", StringComparison.OrdinalIgnoreCase)) return new AudioClip { name = last };
            return null;
        }

        // The file at that path below Root, each name matched exactly or else ignoring case.
        static string Locate(string relative)
        {
            string current = Root;
            if (!Directory.Exists(current)) return null;
            string[] parts = relative.Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                bool lastPart = i == parts.Length - 1;
                string exact = Path.Combine(current, parts[i]);
                if (lastPart ? File.Exists(exact) : Directory.Exists(exact)) { current = exact; continue; }
                string match = null;
                foreach (string entry in lastPart ? Directory.GetFiles(current) : Directory.GetDirectories(current))
                    if (string.Equals(Path.GetFileName(entry), parts[i], StringComparison.OrdinalIgnoreCase)) { match = entry; break; }
                if (match == null) return null;
                current = match;
            }
            return current;
        }
    }
}

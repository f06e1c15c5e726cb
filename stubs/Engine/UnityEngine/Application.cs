// Stand-in for UnityEngine's Application and RuntimePlatform: the platform (settable by the host) and paths.
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
        /// <summary>
        /// Gives the working directory here, while Unity returns the player's data folder.
        /// </summary>
        public static string dataPath { get { return Directory.GetCurrentDirectory(); } }
        public static string persistentDataPath { get { return Directory.GetCurrentDirectory(); } }
        public static bool isPlaying { get { return true; } }
        public static bool runInBackground { get; set; }
        public static void Quit() { Engine.Quit(); }
    }
}

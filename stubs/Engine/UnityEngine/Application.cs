// Stand-in for Unity's UnityEngine.Application and UnityEngine.Screen.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string s_PersistentDataPath;

        /// <summary>$GAME_SAVE_DIR if set, else ./save; the host and the tests may set it.</summary>
        public static string persistentDataPath
        {
            get => s_PersistentDataPath ??= Environment.GetEnvironmentVariable("GAME_SAVE_DIR") is string dir && dir.Length > 0
                ? dir : Path.Combine(Directory.GetCurrentDirectory(), "save");
            set => s_PersistentDataPath = value;
        }

        public static string productName => "Game";
        public static string version => "1.0.0";

        public static void OpenURL(string url) => Console.WriteLine("[OpenURL] " + url);
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }
}

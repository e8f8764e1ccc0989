// Stand-in for UnityEngine.Application, Time, Screen and SystemInfo (Unity engine, the host).
// persistentDataPath is a per-user folder; a test may point it elsewhere.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public static class Application
    {
        private static string _persistentDataPath;

        public static string version { get; set; } = "1.0.0";
        public static bool isEditor => false;
        public static bool isPlaying { get; set; } = true;
        public static string dataPath => AppContext.BaseDirectory;

        public static RuntimePlatform platform =>
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer
            : RuntimePlatform.LinuxPlayer;

        public static string persistentDataPath
        {
            get
            {
                var path = _persistentDataPath ?? Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
                    "RALVALOR");
                Directory.CreateDirectory(path);
                return path;
            }
            set => _persistentDataPath = value;
        }

        /// <summary>
        /// Quit only clears isPlaying here. Unity's Quit shuts the player down and is ignored in
        /// the Editor, and Unity's isPlaying cannot be set.
        /// </summary>
        public static void Quit()
        {
            isPlaying = false;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; set; } = 1f / 60f;
        public static float time { get; set; }
        public static int frameCount { get; set; }
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class SystemInfo
    {
        public static string operatingSystem => Environment.OSVersion.ToString();
    }
}

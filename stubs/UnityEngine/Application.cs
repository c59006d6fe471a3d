// Stand-in for UnityEngine.Application: paths, platform facts, Quit (at the end of the frame, every
// live object is disabled and destroyed, PlayerPrefs are saved and the host's run ends) and OpenURL
// (logged, nothing is opened).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, LinuxPlayer = 13, Android = 11, IPhonePlayer = 8, WebGLPlayer = 17 }
    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public static partial class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        internal static void RaiseLog(string text, LogType type) => logMessageReceived?.Invoke(text, string.Empty, type);

        /// <summary>The build output folder.</summary>
        public static string dataPath => AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);

        /// <summary>A per-user folder; the environment variable PILGRIMAGE_DATA_PATH points it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PILGRIMAGE_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Pilgrimage");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string identifier => "org.pilgrimage.game";
        public static string version => "1.0";
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => false;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
            if (!Engine.inFrame) Engine.Quit();
        }

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
    }
}

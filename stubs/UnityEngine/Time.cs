// Stand-in for UnityEngine.Time: every frame advances a fixed step of 1/30 s times timeScale.
namespace UnityEngine
{
    public static partial class Time
    {
        public const float step = 1f / 30f;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// Defaults to the frame step, where Unity's default is 0.02 s.
        /// </summary>
        public static float fixedDeltaTime { get; set; } = step;
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeSinceLevelLoad => time - levelLoadTime;
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        internal static float levelLoadTime;
    }
}

// Stand-in for Unity's Time (no Unity on this machine): simulated game time advanced by EngineLoop.Step().
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        /// <summary>
        /// Internal in this stub, unlike Unity, where Time.frameCount is public.
        /// </summary>
        internal static int frameCount;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;

        internal static void Reset()
        {
            time = deltaTime = smoothDeltaTime = unscaledTime = timeSinceLevelLoad = 0;
            frameCount = 0; fixedDeltaTime = 0.02f; timeScale = 1f;
        }
    }
}

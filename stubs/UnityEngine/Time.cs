// Stand-in for UnityEngine.Time: a fixed frame of 0.02 s, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Host.time;
        public static float deltaTime => 0.02f * timeScale;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime => (float)Host.time;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount => Host.frameCount;
    }
}

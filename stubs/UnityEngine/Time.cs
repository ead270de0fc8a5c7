// Stands in for Unity's engine: game time, one fixed step of 0.02 s a frame.
namespace UnityEngine
{
    public static class Time
    {
        const float step = 0.02f;

        public static float time { get { return Engine.frame * step; } }
        public static float deltaTime { get { return step; } }
        public static float fixedDeltaTime { get { return step; } }
        public static int frameCount { get { return Engine.frame; } }
    }
}

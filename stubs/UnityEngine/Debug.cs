// Stands in for Unity's engine: the console log; lines print with the game time.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Log("Error: " + message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}

// Stand-in for UnityEngine.Debug: the log goes to the trace; drawn debug lines are not rendered.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Trace.Write("log: " + Text(message));
        public static void LogWarning(object message) => Trace.Write("warning: " + Text(message));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Trace.Write("error: " + Text(message));
        // Names the script method that failed: the innermost frame outside the runtime's own code.
        public static void LogException(System.Exception exception)
        {
            System.Reflection.MethodBase at = System.Array.Find(new System.Diagnostics.StackTrace(exception).GetFrames(),
                f => f.GetMethod()?.DeclaringType?.Namespace?.StartsWith("System") != true)?.GetMethod() ?? exception.TargetSite;
            LogError($"{exception.GetType().Name}: {exception.Message}{(at != null ? $" (at {at.DeclaringType?.Name}.{at.Name})" : "")}");
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        static string Text(object message) => message == null ? "Null" : message.ToString();
    }
}

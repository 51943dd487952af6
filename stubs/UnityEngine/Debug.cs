// Stand-in for Unity's Debug: log lines to the console; DrawRay draws nothing; a development build.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Fixed true here; Unity gives false in a non-development player build.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message) { Console.WriteLine(Text(message)); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + Text(message)); }
        public static void LogError(object message) { Console.WriteLine("Error: " + Text(message)); }
        public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f) { }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }
}

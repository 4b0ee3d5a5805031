// Stand-in for the engine's Debug console: messages go to Console.Out; drawing shows nothing.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(text(message));
        }

        public static void LogWarning(object message)
        {
            // Unity logs the bare message and marks the level in its console instead of adding a
            // prefix.
            Console.Out.WriteLine("Warning: " + text(message));
        }

        public static void LogError(object message)
        {
            Console.Out.WriteLine("Error: " + text(message));
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        static string text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }
}

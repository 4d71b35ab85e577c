// Stands in for Unity's Debug: one line to standard output per message; exceptions as Unity logs them ("Type: message"), with where they were thrown.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        private static readonly object s_Lock = new object();

        private static void Write(string line)
        {
            lock (s_Lock)
            {
                Console.WriteLine(line);
            }
        }

        private static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        public static void Log(object message) { Write(Text(message)); }
        /// <summary>
        /// The context is ignored here, as in the other context overloads; in the Unity editor it
        /// names the object the Console highlights when the entry is selected.
        /// </summary>
        public static void Log(object message, Object context) { Write(Text(message)); }
        public static void LogFormat(string format, params object[] args) { Write(string.Format(format, args)); }
        public static void LogWarning(object message) { Write("Warning: " + Text(message)); }
        public static void LogError(object message) { Write("Error: " + Text(message)); }
        public static void LogError(object message, Object context) { Write("Error: " + Text(message)); }

        public static void LogException(Exception exception) { LogException(exception, null); }

        public static void LogException(Exception exception, Object context)
        {
            Write(exception.GetType().Name + ": " + exception.Message + Where(exception));
        }

        // " (at Type.Method)": the innermost frame outside the .NET library, else the innermost frame.
        private static string Where(Exception exception)
        {
            System.Reflection.MethodBase found = exception.TargetSite;
            foreach (System.Diagnostics.StackFrame frame in new System.Diagnostics.StackTrace(exception).GetFrames())
            {
                System.Reflection.MethodBase m = frame.GetMethod();
                string ns = m?.DeclaringType?.Namespace ?? "";
                if (m != null && !ns.StartsWith("System") && !ns.StartsWith("Microsoft"))
                {
                    found = m;
                    break;
                }
            }
            return found?.DeclaringType == null ? "" : " (at " + found.DeclaringType.FullName + "." + found.Name + ")";
        }

        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }
}

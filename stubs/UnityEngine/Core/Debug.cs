// Stand-in for UnityEngine.Debug: each log call prints one line to standard output, prefixed by its level.
using System;
using System.Reflection;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Write("Log", message); }
        public static void LogWarning(object message) { Write("Warning", message); }
        public static void LogError(object message) { Write("Error", message); }
        public static void LogException(Exception exception) { LogException(exception, null); }

        public static void LogException(Exception exception, Object context)
        {
            while (exception is TargetInvocationException && exception.InnerException != null)
                exception = exception.InnerException;
            var site = exception.TargetSite;
            string where = site == null ? "" : " (at " + site.DeclaringType?.Name + "." + site.Name + ")";
            Write("Exception", exception.GetType().Name + ": " + exception.Message + where);
        }

        static void Write(string level, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            // Line breaks are written as a literal \n, so each message stays on one line; Unity
            // keeps multiline text.
            Console.Out.WriteLine("[" + level + "] " + text.Replace("\r\n", "\n").Replace("\n", "\\n"));
        }
    }
}

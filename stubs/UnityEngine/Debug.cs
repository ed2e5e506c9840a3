// Stand-in for UnityEngine.Debug: every message is one line on standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static void Write(string kind, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Out.WriteLine(kind + text.Replace("\r", "").Replace("\n", " | "));
        }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }

        /// <summary>The exception's type, message and the first frame of its stack outside the .NET library.</summary>
        public static void LogException(Exception exception)
        {
            // Unity logs the exception exactly as passed; this stub first strips
            // TargetInvocationException wrappers, so the line names the inner exception thrown
            // inside a reflected call.
            while (exception is System.Reflection.TargetInvocationException && exception.InnerException != null)
                exception = exception.InnerException;
            string where = "";
            foreach (string line in (exception.StackTrace ?? "").Split('\n'))
            {
                string frame = line.Trim();
                if (frame.Length == 0 || frame.StartsWith("at System.") || frame.StartsWith("at Microsoft.")) continue;
                where = " " + frame;
                break;
            }
            Write("Exception: ", exception.GetType().Name + ": " + exception.Message + where);
        }
    }
}

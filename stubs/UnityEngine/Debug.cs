// A stand-in for the Unity engine's console (Debug, Application, LogType), not Unity itself.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public enum StackTraceLogType
    {
        None,
        ScriptOnly,
        Full
    }

    /// <summary>
    /// Holds the console's stack-trace type for each log type.
    /// </summary>
    public static class Application
    {
        private static readonly Dictionary<LogType, StackTraceLogType> stackTraceLogTypes = new Dictionary<LogType, StackTraceLogType>();

        public static StackTraceLogType GetStackTraceLogType(LogType logType)
        {
            return stackTraceLogTypes.GetValueOrDefault(logType, StackTraceLogType.ScriptOnly);
        }

        public static void SetStackTraceLogType(LogType logType, StackTraceLogType stackTraceType)
        {
            stackTraceLogTypes[logType] = stackTraceType;
        }
    }

    /// <summary>
    /// Writes messages to standard output, the stand-in's console.
    /// </summary>
    public static class Debug
    {
        public static bool isDebugBuild => true;

        public static void Log(object message)
        {
            Write(LogType.Log, message);
        }

        /// <summary>
        /// The context argument is ignored here. Unity's console uses it to link the message to
        /// that object.
        /// </summary>
        public static void Log(object message, Object context)
        {
            Write(LogType.Log, message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write(LogType.Log, string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            // Only this stub adds the "Warning: " text. Unity marks a warning by its log type and
            // leaves the message unchanged.
            Write(LogType.Warning, "Warning: " + message);
        }

        private static void Write(LogType logType, object message)
        {
            System.Console.WriteLine(message);
            if (Application.GetStackTraceLogType(logType) != StackTraceLogType.None)
            {
                System.Console.WriteLine(new System.Diagnostics.StackTrace(2, true));
            }
        }
    }
}

// Stand-in for UnityEngine's Debug and logger (Unity engine, not rebuilt): writes "[Log] msg" style lines to stdout and raises Application.logMessageReceived.
using System;
using System.Diagnostics;
using System.Globalization;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
        LogType filterLogType { get; set; }
        bool IsLogTypeAllowed(LogType logType);
        void Log(LogType logType, object message);
        void LogFormat(LogType logType, Object context, string format, params object[] args);
        void LogException(Exception exception, Object context);
    }

    public class Logger : ILogger
    {
        private static readonly object s_Lock = new object();

        public bool logEnabled { get; set; } = true;
        public LogType filterLogType { get; set; } = LogType.Log;
        public bool IsLogTypeAllowed(LogType logType) => logEnabled && (logType == LogType.Exception || filterLogType == LogType.Exception || logType <= filterLogType);
        public void Log(LogType logType, object message) => Write(logType, message == null ? "Null" : message.ToString(), null);
        public void LogFormat(LogType logType, Object context, string format, params object[] args) => Write(logType, string.Format(CultureInfo.InvariantCulture, format, args), null);
        public void LogException(Exception exception, Object context) => Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, exception.ToString());

        private void Write(LogType type, string message, string details)
        {
            if (!IsLogTypeAllowed(type))
            {
                return;
            }
            string prefix = type == LogType.Log ? "[Log] " : type == LogType.Warning ? "[Warning] " : type == LogType.Exception ? "[Exception] " : "[Error] ";
            lock (s_Lock)
            {
                Console.Out.WriteLine(prefix + (details ?? message));
            }
            Application.RaiseLog(message, details ?? (type == LogType.Error || type == LogType.Assert ? new StackTrace(3, true).ToString() : ""), type);
        }
    }

    public static class Debug
    {
        private static readonly Logger s_Logger = new Logger();

        public static void Log(object message) => s_Logger.Log(LogType.Log, message);
        /// <summary>
        /// The context argument is ignored in this stub, as it is in the other context overloads;
        /// in Unity it links the console entry to that object.
        /// </summary>
        public static void Log(object message, Object context) => s_Logger.Log(LogType.Log, message);
        public static void LogWarning(object message) => s_Logger.Log(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => s_Logger.Log(LogType.Warning, message);
        public static void LogError(object message) => s_Logger.Log(LogType.Error, message);
        public static void LogError(object message, Object context) => s_Logger.Log(LogType.Error, message);
        public static void LogException(Exception exception) => s_Logger.LogException(exception, null);
        public static void LogException(Exception exception, Object context) => s_Logger.LogException(exception, context);
        public static void LogFormat(string format, params object[] args) => s_Logger.LogFormat(LogType.Log, null, format, args);
        public static void Assert(bool condition) => Assert(condition, "Assertion failed");

        public static void Assert(bool condition, object message)
        {
            if (!condition)
            {
                s_Logger.Log(LogType.Assert, message);
            }
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, where it pauses the Editor.
        /// </summary>
        public static void Break()
        {
        }
    }
}

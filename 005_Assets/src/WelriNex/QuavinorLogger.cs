/*
 * Prefixes each message with its channel in brackets, such as "[Game] text". The Unity console
 * gets it at a severity chosen from the level, and then each registered external logger gets the
 * same text, in the order they were added.
 */
using System;
using System.Collections.Generic;

namespace WelriNex
{
    /// <summary>
    /// Writes messages to the Unity log by level and hands each one to the external loggers.
    /// </summary>
    public class QuavinorLogger : IQuavinorLogger
    {
        private readonly List<Action<string>> _externalLoggers = new List<Action<string>>();

        public void LogMessage(object message, LoggerLevel level = LoggerLevel.Debug, LoggerChannel channel = LoggerChannel.Game)
        {
            var text = "[" + channel + "] " + message;
            // Error and any level ordered above it go to LogError; only Warning goes to
            // LogWarning, and every other level to Log.
            if (level >= LoggerLevel.Error)
            {
                UnityEngine.Debug.LogError(text);
            }
            else if (level == LoggerLevel.Warning)
            {
                UnityEngine.Debug.LogWarning(text);
            }
            else
            {
                UnityEngine.Debug.Log(text);
            }

            foreach (var logger in _externalLoggers)
            {
                // An external logger that throws skips the ones after it and passes the exception
                // to the caller.
                logger(text);
            }
        }

        public void AddExternalLogger(Action<string> logger)
        {
            _externalLoggers.Add(logger);
        }

        public void Dispose()
        {
            _externalLoggers.Clear();
        }
    }
}

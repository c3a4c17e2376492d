/*
 * A disposable logger; messages default to Debug level on the Game channel, and extra string sinks
 * can be added.
 */
using System;

namespace WelriNex
{
    public interface IQuavinorLogger : System.IDisposable
    {
        void LogMessage(object message, LoggerLevel level = LoggerLevel.Debug, LoggerChannel channel = LoggerChannel.Game);

        void AddExternalLogger(Action<string> logger);
    }
}

/*
 * Logger settings: the file IO abstraction, a log directory, level flags, whether log files are
 * enabled and whether they are always appended.
 */
using Assets.SyleLin.Interfaces;

namespace Assets.SyleLin.Engine.DebugTools
{
    public interface IUMDLoggerOptions
    {
        IUMDClientIO ClientIO { get; }
        string LogsDir { get; }
        UMDLoggingLevel LoggingLevel { get; }
        bool AlwaysAppendLogFiles { get;}
        bool LogFileEnabled { get; }
    }
}

/*
 * Analytics entry point. LogEvent takes the type as a string or as UMDDefaultEventTypes,
 * optionally with a string-keyed parameter dictionary or typed args, or takes a whole
 * IUMDBaseEvent. QueryCount exposes a count, and SessionChanged signals session changes.
 */
using System;
using System.Collections.Generic;

namespace Assets.SyleLin.Interfaces
{
    using Const;
    public interface IUMD
    {
        void LogEvent(string eventType);
        void LogEvent(UMDDefaultEventTypes eventType);
        void LogEvent(string eventType, System.Collections.Generic.Dictionary<string, object> parameters);
        void LogEvent(UMDDefaultEventTypes eventType, System.Collections.Generic.Dictionary<string, object> parameters);
        void LogEvent(IUMDBaseEvent mdEvent);
        void LogEvent(UMDDefaultEventTypes eventType, IUMDBaseEventArgs mdEventArgs);
        void LogEtalonEvent();
        int QueryCount { get; }
        event EventHandler SessionChanged;
    }
}

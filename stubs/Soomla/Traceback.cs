// Stand-in for the Soomla Traceback SDK's helpers (vendor SDK, not rebuilt): the integration base,
// debug logging and the JSON list builder that SoomlaTraceback calls.
using System.Collections.Generic;
using UnityEngine;

namespace Soomla
{
    public class JSONObject
    {
        private readonly List<object> _items = new List<object>();

        public void Add(string value)
        {
            _items.Add(value);
        }

        public override string ToString()
        {
            return Common.MiniJSON.jsonEncode(_items);
        }
    }
}

namespace Soomla.Traceback
{
    public abstract class NativeTracebackIntegration
    {
        public abstract string GetIntegrationName();

        public abstract string GetIntegrationDisplayName();

        public abstract string GetIntegrationVersion();

        public abstract string[] GetDependencies();

        public abstract string GetiOSClassName();

        public abstract string GetAndroidClassName();
    }

    public static class TracebackUtils
    {
        public static void LogDebug(string tag, string message)
        {
            Debug.Log(tag + " " + message);
        }
    }
}

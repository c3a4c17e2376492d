/*
 * Immutable analytics event: a name, a string parameter map held by reference, and a flag for
 * sending it only once.
 */
using System.Collections.Generic;

namespace Assets.scripts.Common.Analytics
{
    public class EventToTrack
    {
        public EventToTrack(string name, Dictionary<string, string> @params, bool sendOnce)
        {
            Name = name;
            Params = @params;
            SendOnce = sendOnce;
        }

        public string Name { get; private set; }
        public Dictionary<string, string> Params { get; private set; }
        public bool SendOnce { get; private set; }
    }
}

using System;
using System.Collections.Generic;
using Assets.scripts.Common;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// A UI element left usable during a tutorial step: its event source and, for elements repeated
    /// under one source, its id.
    /// </summary>
    [Serializable]
    public class TutorialButtonInfo : IDataSerializable
    {
        public EventSources EventSource;
        public int Id;

        public TutorialButtonInfo()
        {
        }

        public TutorialButtonInfo(EventSources eventSource, int id = 0)
        {
            EventSource = eventSource;
            Id = id;
        }

        public Dictionary<string, object> Serialize()
        {
            return new Dictionary<string, object>
            {
                { "eventSource", EventSource.ToString() },
                { "id", Id }
            };
        }

        public void DeSerialize(Dictionary<string, object> dic)
        {
            EventSource = ParseUtils.ParseEnum("eventSource", dic, EventSource);
            Id = ParseUtils.Parse("id", dic, 0);
        }
    }
}

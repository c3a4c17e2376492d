/*
 * Counts the distinct guids recorded for one celebration tag and stores them, together with the
 * tag, in a repository.
 */
using System.Collections.Generic;
using Assets.scripts.Common;
using Common;
using Match3Museum;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    public class CelebrationLaunchesCounter : ISerializableToRepository
    {
        private List<string> _guids = new List<string>();

        public CelebrationLaunchesCounter()
        {
        }

        public Tag Tag { get; set; }

        public void Add(string guid)
        {
            // Duplicate guids are ignored, so the count is of distinct guids: adding "a", "a", "b"
            // gives a count of 2.
            if (!_guids.Contains(guid))
            {
                _guids.Add(guid);
            }
        }

        public int GetCount() => _guids.Count;

        public void Serialize(IDataRepository dic)
        {
            dic.Put("guids", _guids);
            dic.Put("tag", (string)Tag);
        }

        public bool DeSerialize(IDataRepository dic)
        {
            // A missing key yields an empty list, so the count starts again at zero.
            _guids = dic.Get("guids", new List<string>());
            Tag = new Tag(dic.Get("tag", string.Empty));
            return true;
        }
    }
}

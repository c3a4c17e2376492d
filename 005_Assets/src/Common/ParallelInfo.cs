/*
 * Tracks progress for one id as a target count and a current count. Both are raised one step at a
 * time and saved to a data repository under id, target and current.
 */
using Assets.scripts.Common;
using Match3Museum;

namespace Common
{
    public class ParallelInfo : ISerializableToRepository
    {
        public ParallelInfo()
        {
        }

        public ParallelInfo(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }

        public int Target { get; private set; }

        public int Current { get; private set; }

        public void IncrementTarget()
        {
            Target += 1;
        }

        public void IncrementCurrentValue()
        {
            Current += 1;
        }

        public void Serialize(IDataRepository repo)
        {
            repo.Put("id", Id);
            repo.Put("target", Target);
            repo.Put("current", Current);
        }

        /// <summary>
        /// Missing keys fall back to an empty id and zero counts, and the result is always true.
        /// </summary>
        public bool DeSerialize(IDataRepository dic)
        {
            Id = dic.Get("id", string.Empty);
            Target = dic.Get("target", 0);
            Current = dic.Get("current", 0);
            return true;
        }
    }
}

/*
 * Per-tag guid registry: CreateNew makes a guid for a tag, and Get returns it as a string.
 */
using Common;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    public interface ICelebrationGuids
    {
        void CreateNew(Tag tag);

        string Get(Tag tag);
    }
}

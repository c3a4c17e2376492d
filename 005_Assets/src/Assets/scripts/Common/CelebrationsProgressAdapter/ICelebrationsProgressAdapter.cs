/*
 * Contract that returns an int progress value for a given celebration type.
 */
using Assets.External.Match3.scripts._impl.CelebrationsManager;

namespace Assets.scripts.Common.CelebrationsProgressAdapter
{
    public interface ICelebrationsProgressAdapter
    {
        int GetProgress(CelebrationTypeInfo celebrationTypeInfo);
    }
}

/*
 * Contract for registering, looking up and ticking timers keyed by tag.
 */
using Common;

namespace Assets.External.Match3.scripts._api.Celebrations
{
    public interface IComplexTimersStorage
    {
        void RegisterTimer(Tag tag);

        IComplexTimer GetTimer(Tag tag);

        bool HasTimer(Tag tag);

        void DoTick();
    }
}

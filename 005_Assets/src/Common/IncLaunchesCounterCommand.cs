/*
 * Increments the launches counter for a tag, keyed also by the guid currently stored under that
 * same tag, then completes at once.
 */
using Common;

using Assets.scripts.Common.States;
using Assets.External.Match3.scripts._impl.CelebrationsManager;

namespace Common
{
public class IncLaunchesCounterCommand : Command
{
    private readonly Tag _tag;
    private readonly ICelebrationGuids _celebrationGuids;
    private readonly IItemsCounter _launchesCounter;

    public IncLaunchesCounterCommand(IItemsCounter launchesCounter, ICelebrationGuids celebrationGuids, Tag tag)
    {
        _launchesCounter = launchesCounter;
        _celebrationGuids = celebrationGuids;
        _tag = tag;
    }

    public override void Do()
    {
        // Get needs a guid already made for the tag, as GenerateGuidCommand does in the prepare
        // state.
        _launchesCounter.Inc(_tag, _celebrationGuids.Get(_tag));
        OnDone();
    }
}
}

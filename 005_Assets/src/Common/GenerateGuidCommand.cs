/*
 * Asks the guid store to create a new guid under the given tag, then completes at once;
 * IncLaunchesCounterCommand reads that guid back from the same tag.
 */
using Common;
using Assets.scripts.Common.States;
using Assets.External.Match3.scripts._impl.CelebrationsManager;

namespace Common
{
public class GenerateGuidCommand : Command
{
    private readonly Tag _tag;
    private readonly ICelebrationGuids _celebrationGuids;

    public GenerateGuidCommand(ICelebrationGuids celebrationGuids, Tag tag)
    {
        _celebrationGuids = celebrationGuids;
        _tag = tag;
    }

    public override void Do()
    {
        _celebrationGuids.CreateNew(_tag);
        OnDone();
    }
}
}

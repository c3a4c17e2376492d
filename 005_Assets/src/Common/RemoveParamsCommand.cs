/*
 * Removes the params override stored under a celebration's params tag, then completes at once; the
 * ending state runs it to undo what AddParamsCommand set at launch.
 */
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.States;

using Common;

using Match3;
using Match3Museum;

namespace Common
{
public class RemoveParamsCommand : Command
{
    private readonly CelebrationTypeInfo _celebrationTypeInfo;
    private readonly IParamsStorage _paramsStorage;
    private readonly ICelebrationTagManager _tagManager;

    public RemoveParamsCommand(IParamsStorage paramsStorage, CelebrationTypeInfo celebrationTypeInfo, ICelebrationTagManager tagManager)
    {
        _paramsStorage = paramsStorage;
        _celebrationTypeInfo = celebrationTypeInfo;
        _tagManager = tagManager;
    }

    public override void Do()
    {
        // The tag is built from the same type info and TagNames.Params as in AddParamsCommand, so
        // both address one override.
        Tag paramsTag = _tagManager.GetTag(_celebrationTypeInfo, TagNames.Params);
        _paramsStorage.RemoveParamsOverride(paramsTag);

        OnDone();
    }
}
}

/*
 * Starts the complex timer kept under a celebration's Timer tag with a duration read from its
 * params, then completes at once; the launch state runs it after the params override is added.
 */
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.States;

using Common;
using Common.Celebrations;
using Match3;

namespace Common
{
public class StartCelebrationTimerCommand : Command
{
    /// <summary>
    /// _context holds the timers storage read by tag.
    /// </summary>
    private readonly IComplexTimersStorage _context;

    private readonly IParamsStorage _paramsStorage;
    private readonly ICelebrationTagManager _celebrationTagManager;
    private readonly CelebrationTypeInfo _celebrationTypeInfo;

    public StartCelebrationTimerCommand(IComplexTimersStorage context, CelebrationTypeInfo celebrationTypeInfo, ICelebrationTagManager celebrationTagManager, IParamsStorage paramsStorage)
    {
        _context = context;
        _celebrationTypeInfo = celebrationTypeInfo;
        _celebrationTagManager = celebrationTagManager;
        _paramsStorage = paramsStorage;
    }

    public override void Do()
    {
        Match3Museum.IDataRepository pcParams = _paramsStorage.GetParams(_celebrationTagManager.GetTag(_celebrationTypeInfo, TagNames.Params));
        var complexTimer = _context.GetTimer(_celebrationTagManager.GetTag(_celebrationTypeInfo, TagNames.Timer));
        // The duration is the event_duration entry of the celebration's params, with 0 given as
        // the second argument to Get.
        complexTimer.Start(pcParams.Get("event_duration", 0));

        OnDone();
    }
}
}

/*
 * Stops the complex timer kept under a celebration's Timer tag, then completes at once; the ending
 * state runs it after removing the params override and before setting the ended flag.
 */
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.States;

using Common;
using Common.Celebrations;
using Match3;

namespace Common
{
public class StopCelebrationTimerCommand : Command
{
    /// <summary>
    /// _context holds the timers storage read by tag.
    /// </summary>
    private readonly IComplexTimersStorage _context;

    private readonly IParamsStorage _paramsStorage;
    private readonly ICelebrationTagManager _celebrationTagManager;
    private readonly CelebrationTypeInfo _celebrationTypeInfo;

    public StopCelebrationTimerCommand(IComplexTimersStorage context, CelebrationTypeInfo celebrationTypeInfo, ICelebrationTagManager celebrationTagManager, IParamsStorage paramsStorage)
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
        // Stop is called on whatever GetTimer returns for the tag, the same timer the start and
        // reset commands use.
        complexTimer.Stop();

        OnDone();
    }
}
}

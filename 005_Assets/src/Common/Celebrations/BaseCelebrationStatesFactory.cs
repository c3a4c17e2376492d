/*
 * Builds the state objects of a celebration's lifecycle: BuildState picks a Create method for the
 * requested type, and each Create method assembles a list of pooled commands and wraps it in a
 * MultipleCommandsState. Each list opens with a log command and has fixed framing commands around
 * the point where a virtual hook inserts subclass commands. The hooks return nothing by default,
 * so a plain subclass gets only the framing. The commands share the celebration's tags: the Guid
 * tag links the guid generated in Prepare with the launch counter, the Params tag links the params
 * added at Launch and removed at Ending, and the BundleName tag ties Prepare's load to Dispose's
 * unload.
 */
using System.Collections.Generic;

using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.States;

using Common;
using Match3;

namespace Common.Celebrations
{
public abstract class BaseCelebrationStatesFactory : IStatesFactory<CelebrationStates>
{
    /// <summary>
    /// _typeInfo names the celebration in the log text and yields the tags every command uses.
    /// </summary>
    private readonly IPoolManager _poolManager;
    private readonly ICelebrationTagManager _celebrationTagManager;
    private CelebrationTypeInfo _typeInfo;

    public BaseCelebrationStatesFactory(IPoolManager poolManager, ICelebrationTagManager celebrationTagManager, CelebrationTypeInfo typeInfo)
    {
        _poolManager = poolManager;
        _celebrationTagManager = celebrationTagManager;
        _typeInfo = typeInfo;
    }

    /// <summary>
    /// Hooks default to empty iterators; an override's commands are enumerated by AddRange each
    /// time its state is built, and land at the place noted in the matching Create method.
    /// </summary>
    protected virtual IEnumerable<ICommand> AddCommandsToResetState()
    {
        yield break;
    }

    protected virtual IEnumerable<ICommand> AddCommandsToPrepareState()
    {
        yield break;
    }

    protected virtual IEnumerable<ICommand> AddCommandsToLaunchState()
    {
        yield break;
    }

    protected virtual IEnumerable<ICommand> AddCommandsToRunState()
    {
        yield break;
    }

    protected virtual IEnumerable<ICommand> AddCommandsToLastCallState()
    {
        yield break;
    }

    protected virtual IEnumerable<ICommand> AddCommandsToEndingState()
    {
        yield break;
    }

    protected virtual IEnumerable<ICommand> AddCommandsToDisposeState()
    {
        yield break;
    }

    /// <summary>
    /// Reset list: log, clear the context, reset the timer, then subclass commands, with the reset
    /// flag appended after them.
    /// </summary>
    protected IState<CelebrationStates> CreateResetState(CelebrationStates type, IContext context)
    {
        var commands = new List<ICommand> 
              {
                _poolManager.Create<DebugLogCommand>(_typeInfo.FullName + " Reset State"),
                _poolManager.Create<ClearContextFlagCommand>(context),
                _poolManager.Create<ResetCelebrationTimerCommand>(_typeInfo)
              };

        commands.AddRange(AddCommandsToResetState());

        commands.Add(_poolManager.Create<SetContextFlagCommand>("reset", true, context));

        return _poolManager.Create<MultipleCommandsState>(type, context, commands);
    }

    /// <summary>
    /// Prepare list: log, a new guid under the Guid tag, the prepared flag, subclass commands, and
    /// the bundle load last; the bundle name is the string form of the BundleName tag, the same one
    /// Dispose unloads.
    /// </summary>
    protected IState<CelebrationStates> CreatePrepareState(CelebrationStates type, IContext context)
    {
        var commands = new List<ICommand> 
              {
                _poolManager.Create<DebugLogCommand>(_typeInfo.FullName + " Prepare State"),
                _poolManager.Create<GenerateGuidCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Guid)),
                _poolManager.Create<SetContextFlagCommand>("prepared", true, context)
              };

        commands.AddRange(AddCommandsToPrepareState());
        commands.Add(_poolManager.Create<LoadNecessaryBundleCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.BundleName).ToString()));

        return _poolManager.Create<MultipleCommandsState>(type, context, commands);
    }

    /// <summary>
    /// Launch list: log, params override, a launch count under the Guid tag made in Prepare, timer
    /// start, subclass commands, then the launched flag.
    /// </summary>
    protected IState<CelebrationStates> CreateLaunchState(CelebrationStates type, IContext context)
    {
        var commands = new List<ICommand> 
              {
                _poolManager.Create<DebugLogCommand>(_typeInfo.FullName + " Launch State"),
                _poolManager.Create<AddParamsCommand>(_typeInfo),
                _poolManager.Create<IncLaunchesCounterCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Guid)),
				_poolManager.Create<StartCelebrationTimerCommand>(_typeInfo),
              };

        commands.AddRange(AddCommandsToLaunchState());
        commands.Add(_poolManager.Create<SetContextFlagCommand>("launched", true, context));

        return _poolManager.Create<MultipleCommandsState>(type, context, commands);
    }

    /// <summary>
    /// Run and LastCall have no framing beyond the log, so their content is entirely the subclass
    /// hook.
    /// </summary>
    protected IState<CelebrationStates> CreateRunState(CelebrationStates type, IContext context)
    {
        var commands = new List<ICommand> 
              {
                _poolManager.Create<DebugLogCommand>(_typeInfo.FullName + " Run State"),
              };

        commands.AddRange(AddCommandsToRunState());

        return _poolManager.Create<MultipleCommandsState>(type, context, commands);
    }

    protected IState<CelebrationStates> CreateLastCallState(CelebrationStates type, IContext context)
    {
        var commands = new List<ICommand> 
              {
                _poolManager.Create<DebugLogCommand>(_typeInfo.FullName + " Last Call State"),
              };

        commands.AddRange(AddCommandsToLastCallState());

        return _poolManager.Create<MultipleCommandsState>(type, context, commands);
    }

    /// <summary>
    /// Ending runs subclass commands before the framing teardown: params override removed, timer
    /// stopped, then the ended flag.
    /// </summary>
    protected IState<CelebrationStates> CreateEndingState(CelebrationStates type, IContext context)
    {
        var commands = new List<ICommand> 
              {
                _poolManager.Create<DebugLogCommand>(_typeInfo.FullName + " Ending State"),
              };

        commands.AddRange(AddCommandsToEndingState());
        commands.Add(_poolManager.Create<RemoveParamsCommand>(_typeInfo));
        commands.Add(_poolManager.Create<StopCelebrationTimerCommand>(_typeInfo));
        commands.Add(_poolManager.Create<SetContextFlagCommand>("ended", true, context));

        return _poolManager.Create<MultipleCommandsState>(type, context, commands);
    }

    /// <summary>
    /// Dispose list: log, prepared flag cleared, subclass commands, bundle unload, and the prepared
    /// flag cleared again at the end.
    /// </summary>
    protected IState<CelebrationStates> CreateDisposeState(CelebrationStates type, IContext context)
    {
        var commands = new List<ICommand> 
              {
                _poolManager.Create<DebugLogCommand>(_typeInfo.FullName + " Dispose State"),
                _poolManager.Create<SetContextFlagCommand>("prepared", false, context)
              };

        commands.AddRange(AddCommandsToDisposeState());

        commands.Add(_poolManager.Create<UnloadNecessaryBundleCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.BundleName).ToString()));
        commands.Add(_poolManager.Create<SetContextFlagCommand>("prepared", false, context));

        return _poolManager.Create<MultipleCommandsState>(type, context, commands);
    }

    /// <summary>
    /// Maps each lifecycle type to its Create method; any other value returns null, so callers must
    /// handle a missing state. Subclasses may override this to change the mapping.
    /// </summary>
    public virtual IState<CelebrationStates> BuildState(CelebrationStates type, IContext context)
    {
        switch (type)
        {
            case CelebrationStates.Reset:
                return CreateResetState(type, context);
            case CelebrationStates.Prepare:
                return CreatePrepareState(type, context);
            case CelebrationStates.Launch:
                return CreateLaunchState(type, context);
            case CelebrationStates.Run:
                return CreateRunState(type, context);
            case CelebrationStates.LastCall:
                return CreateLastCallState(type, context);
            case CelebrationStates.Ending:
                return CreateEndingState(type, context);
            case CelebrationStates.Dispose:
                return CreateDisposeState(type, context);
            default:
                return null;
        }
    }
}
}

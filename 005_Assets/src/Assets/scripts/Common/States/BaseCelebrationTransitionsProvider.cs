/*
 * Builds the transition table for a celebration's state machine. Each StateTransition pairs a
 * condition with a source state and a target state: Prepare to Launch when the bundle is loaded,
 * Reset to Prepare when reset is set and the HUD window is on top, and Launch to Run when launched
 * is set. Run goes to LastCall when the timer stops, Ending to Dispose when ended is set, and
 * Dispose to Inactive when prepared is false. Bundle and timer tags come from the tag manager for
 * the stored celebration type. Subclasses add transitions and an extra flowchart condition through
 * the two virtual hooks.
 */
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Conditions.FlowchartConditions;
using Common;
using System.Collections.Generic;

namespace Assets.scripts.Common.States
{
    public class BaseCelebrationTransitionsProvider : ITransitionsProvider<CelebrationStates>
    {
        private readonly IComplexTimersStorage _complexTimersStorage;
        private readonly ICelebrationTagManager _celebrationTagManager;
        private readonly IPoolManager _poolManager;

        private readonly CelebrationTypeInfo _celebrationTypeInfo;
        private readonly IContext _context;

        public BaseCelebrationTransitionsProvider(IComplexTimersStorage complexTimersStorage, IContext context,
            CelebrationTypeInfo celebrationTypeInfo, ICelebrationTagManager celebrationTagManager, IPoolManager poolManager)
        {
            _complexTimersStorage = complexTimersStorage;
            _context = context;
            _celebrationTypeInfo = celebrationTypeInfo;
            _celebrationTagManager = celebrationTagManager;
            _poolManager = poolManager;
        }

        /// <summary>
        /// Hook for subclasses: the transitions it yields are appended after the base transitions.
        /// By default it yields nothing.
        /// </summary>
        protected virtual IEnumerable<IStateTransition<CelebrationStates>> AddTransitions()
        {
            yield break;
        }

        public List<IStateTransition<CelebrationStates>> CreateTransitions()
        {
            // Each call builds fresh condition objects and looks up the bundle-name and timer tags
            // again. The bundle tag is turned into a string, the only argument array passed to the
            // pool for BundleLoadedCondition.
            var transitions = new List<IStateTransition<CelebrationStates>>
            {
                new StateTransition<CelebrationStates>(
                    _poolManager.Create<BundleLoadedCondition>(new object[]
                    {
                        _celebrationTagManager.GetTag(_celebrationTypeInfo, Match3.TagNames.BundleName).ToString()
                    }),  CelebrationStates.Prepare, CelebrationStates.Launch),
                new StateTransition<CelebrationStates>(GetResetToPrepareConditions(), CelebrationStates.Reset,
                    CelebrationStates.Prepare),
                new StateTransition<CelebrationStates>(
                    new ContextBoolVariableCondition(_context, true, "launched"),
                    CelebrationStates.Launch, CelebrationStates.Run),
                new StateTransition<CelebrationStates>(
                    new TimerIsOverCondition(_complexTimersStorage, _celebrationTagManager.GetTag(_celebrationTypeInfo, Match3.TagNames.Timer)),
                    CelebrationStates.Run, CelebrationStates.LastCall),
                new StateTransition<CelebrationStates>(GetEndingToDisposeConditions(),
                    CelebrationStates.Ending,
                    CelebrationStates.Dispose),
                new StateTransition<CelebrationStates>(GetDisposeToInactiveConditions(),
                    CelebrationStates.Dispose, CelebrationStates.Inactive)
            };

            // Subclass transitions are added last, so the base transitions always come first in
            // the returned list.
            transitions.AddRange(AddTransitions());

            return transitions;
        }

        /// <summary>
        /// Groups two conditions in a MultiplePopupCondition: the context flag reset must be true,
        /// and a TopWindowCondition is created for the HUD window.
        /// </summary>
        private IScenarioCondition GetResetToPrepareConditions()
        {
            return _poolManager.Create<MultiplePopupCondition>(new object[] {
                new List<IScenarioCondition>()
                {
                    new ContextBoolVariableCondition(_context, true, "reset"),
                    _poolManager.Create<TopWindowCondition>(new object[]
                    {
                       LogicAtomWindow.HUD
                    }),
                }
            });
        }

        /// <summary>
        /// Starts from ended being true in the context. The subclass flowchart condition, if any,
        /// is added to the same group.
        /// </summary>
        private IScenarioCondition GetEndingToDisposeConditions()
        {
            var conditions = new List<IScenarioCondition>()
            {
                new ContextBoolVariableCondition(_context, true, "ended")
            };

            // A null result means no flowchart requirement, and the group keeps only the context
            // check.
            var flowchartCondition = GetFlowchartCondition();
            if (flowchartCondition != null)
            {
                conditions.Add(flowchartCondition);
            }

            return _poolManager.Create<MultiplePopupCondition>(new object[] { conditions });
        }

        /// <summary>
        /// The context check here expects prepared to be false, so an unset prepared key also
        /// satisfies it.
        /// </summary>
        private IScenarioCondition GetDisposeToInactiveConditions()
        {
            var conditions = new List<IScenarioCondition>()
            {
                new ContextBoolVariableCondition(_context, false, "prepared")
            };

            // GetFlowchartCondition is called separately here. A subclass override is therefore
            // invoked twice per CreateTransitions, once for each group.
            var flowchartCondition = GetFlowchartCondition();
            if (flowchartCondition != null)
            {
                conditions.Add(flowchartCondition);
            }

            return _poolManager.Create<MultiplePopupCondition>(new object[] { conditions });
        }

        /// <summary>
        /// Default adds no flowchart requirement; subclasses override this to return one.
        /// </summary>
        protected virtual IScenarioCondition GetFlowchartCondition()
        {
            return null;
        }
    }
}

/*
 * Adds the restoration-specific state transitions to those of the base celebration provider. The
 * Run state moves to Ending once a RestorationFinishedCondition built for the given restoration
 * tag holds, and the LastCall state moves to Ending under an EmptyCondition.
 */
using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.Scenarios.Global.Conditions.FlowchartConditions;
using Common;

namespace Assets.scripts.Common.States
{
    public class RestorationProgressTransitionsProvider : BaseCelebrationTransitionsProvider
    {
        private readonly IPoolManager _poolManager;
        private readonly Tag _restorationTag;

        public RestorationProgressTransitionsProvider(IComplexTimersStorage complexTimersStorage, ICelebrationTagManager celebrationTagManager,
            IPoolManager poolManager, CelebrationTypeInfo celebrationTypeInfo, IContext context, Tag restorationTag)
            : base(complexTimersStorage, context, celebrationTypeInfo, celebrationTagManager, poolManager)
        {
            _poolManager = poolManager;
            _restorationTag = restorationTag;
        }

        /// <summary>
        /// This is an iterator, so each enumeration runs the body again and asks the pool manager
        /// for new condition objects. The trailing yield break only ends the sequence.
        /// </summary>
        protected override IEnumerable<IStateTransition<CelebrationStates>> AddTransitions()
        {
            yield return new StateTransition<CelebrationStates>(_poolManager.Create<RestorationFinishedCondition>(_restorationTag), CelebrationStates.Run, CelebrationStates.Ending);
            yield return new StateTransition<CelebrationStates>(_poolManager.Create<EmptyCondition>(), CelebrationStates.LastCall, CelebrationStates.Ending);
            yield break;
        }
    }
}

/*
 * Supplies the celebration state machine with two transitions that lead into Ending: one from Run
 * and one from LastCall. Each transition is guarded by a MultiplePopupCondition that groups
 * condition objects. The pool manager creates both the group and its members, passing the
 * celebration's type info to each member condition.
 */
using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Conditions.FlowchartConditions;
using Common;

namespace Assets.scripts.Common.States
{
	public class PurchasableItemsCelebrationTransitionsProvider : BaseCelebrationTransitionsProvider
	{
		private readonly IPoolManager _poolManager;
		private readonly CelebrationTypeInfo _celebrationTypeInfo;

		public PurchasableItemsCelebrationTransitionsProvider(IComplexTimersStorage complexTimersStorage, IContext context,
			CelebrationTypeInfo celebrationTypeInfo, ICelebrationTagManager celebrationTagManager,
			IPoolManager poolManager)
			: base(complexTimersStorage, context, celebrationTypeInfo, celebrationTagManager, poolManager)
		{
			_poolManager = poolManager;
			_celebrationTypeInfo = celebrationTypeInfo;
		}

		protected override IEnumerable<IStateTransition<CelebrationStates>> AddTransitions()
		{
			// The transitions are yielded lazily, so each enumeration of AddTransitions builds
			// fresh condition objects from the pool.
			yield return new StateTransition<CelebrationStates>(GetRunToEndingConditions(), CelebrationStates.Run, CelebrationStates.Ending);
			yield return new StateTransition<CelebrationStates>(GetLastCallToEndingConditions(), CelebrationStates.LastCall, CelebrationStates.Ending);
		}

		private MultiplePopupCondition GetRunToEndingConditions()
		{
			// Run leaves for Ending through a group of AllCelebrationPurchasedCondition and
			// AllRewardsReceivedCondition, both bound to this celebration's type info.
			IEnumerable<IScenarioCondition> conditions = new List<IScenarioCondition>
			{
				_poolManager.Create<AllCelebrationPurchasedCondition>(_celebrationTypeInfo),
				_poolManager.Create<AllRewardsReceivedCondition>(_celebrationTypeInfo),
			};
			return _poolManager.Create<MultiplePopupCondition>(conditions);
		}

		private MultiplePopupCondition GetLastCallToEndingConditions()
		{
			// Differs from the Run group only in its first member:
			// CanNotAffordCelebrationPurchaseCondition replaces AllCelebrationPurchasedCondition,
			// and AllRewardsReceivedCondition is kept.
			IEnumerable<IScenarioCondition> conditions = new List<IScenarioCondition>
			{
				_poolManager.Create<CanNotAffordCelebrationPurchaseCondition>(_celebrationTypeInfo),
				_poolManager.Create<AllRewardsReceivedCondition>(_celebrationTypeInfo),
			};
			return _poolManager.Create<MultiplePopupCondition>(conditions);
		}
	}
}

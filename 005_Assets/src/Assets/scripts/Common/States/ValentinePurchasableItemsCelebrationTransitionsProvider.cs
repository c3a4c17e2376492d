/*
 * The Valentine variant of the purchasable-items transitions provider. It leaves all transition
 * logic to the base class except the flowchart condition, which becomes a check against a block
 * name supplied by the caller.
 */
using Common;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Conditions.FlowchartConditions;
using Match3;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;

namespace Assets.scripts.Common.States {
    public class ValentinePurchasableItemsCelebrationTransitionsProvider : PurchasableItemsCelebrationTransitionsProvider {
        private readonly IPoolManager _poolManager;
        /// <summary>
        /// Name of the story block that the flowchart condition checks against.
        /// </summary>
        private readonly string _endingBlockName;

        public ValentinePurchasableItemsCelebrationTransitionsProvider(IComplexTimersStorage complexTimersStorage, IContext context, CelebrationTypeInfo celebrationTypeInfo, ICelebrationTagManager celebrationTagManager, 
            IPoolManager poolManager, string endingBlockName) : base(complexTimersStorage, context, celebrationTypeInfo, celebrationTagManager, poolManager) {
            _poolManager = poolManager;
            _endingBlockName = endingBlockName;
        }
        
        protected override IScenarioCondition GetFlowchartCondition() {
            // Returns a newly created condition from the pool manager on each call, parameterized
            // with the ending block name.
            return _poolManager.Create<CurrentBlockInChainCondition>(_endingBlockName);
        }
    }
}

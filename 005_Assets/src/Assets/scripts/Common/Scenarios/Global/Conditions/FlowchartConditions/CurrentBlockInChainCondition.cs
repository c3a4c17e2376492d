/*
 * Checks whether a named flowchart block is currently parked. Parked means the block is executing
 * and its active command is a NeverEndsCommand. The check runs only when the flowchart reports it
 * has entered its resting state.
 */
using Common;
using Fungus;
using System.Linq;

namespace Assets.scripts.Common.Scenarios.Global.Conditions.FlowchartConditions
{
    public class CurrentBlockInChainCondition : ScenarioCondition
    {
        private readonly IFlowchart _flowchart;
        private readonly string _blockName;

        public CurrentBlockInChainCondition(IFlowchart flowchart, string blockName)
        {
            _flowchart = flowchart;
            _blockName = blockName;
        }

        public override void StartListen()
        {
            _flowchart.RestingStateChanged += FlowchartOnRestingStateChanged;
            base.StartListen();
        }

        private void FlowchartOnRestingStateChanged(object sender, EventArgsGeneric<bool> e)
        {
            // Only the transition into rest (payload true) triggers a recheck. Leaving rest leaves
            // CanExecute as it was.
            if (e.SomeObject)
            {
                CheckExecuteStatus();
            }
        }

        public override void StopListen()
        {
            base.StopListen();
            _flowchart.RestingStateChanged -= FlowchartOnRestingStateChanged;
        }

        protected override void CheckExecuteStatus()
        {
            var executingBlocks = _flowchart.GetExecutingBlocks();
            var block = executingBlocks.FirstOrDefault(b => b.BlockName == _blockName);
            // A block that is not among the executing blocks cannot be parked, so the condition is
            // false.
            if (block == null)
            {
                CanExecute = false;
                return;
            }

            // Both tests must hold. An executing block whose active command is anything other than
            // NeverEndsCommand gives false.
            CanExecute = block.State == ExecutionState.Executing && block.ActiveCommand is NeverEndsCommand;
        }
    }
}

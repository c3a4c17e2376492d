/*
 * Startup step that prepares the Fungus flowchart environment and starts it. The scenario locks
 * listener and the pause manager are initialized and saving is activated before Launch is called.
 */
using Assets.scripts.Common.Scenarios.Global.Locks;
using Common;
using Fungus;
using Zenject;

namespace Match3Museum
{
    public class LaunchFlowCommand : Common.Command
    {
        private readonly IFlowchart _flowchart;
        private readonly ISaveManager _saveManager;
        private readonly IFlowchartScenarioLocksListener _flowchartScenarioLocksListener;
        private readonly IFlowchartPauseManager _flowchartPauseManager;

        [Inject]
        public LaunchFlowCommand(IFlowchart flowchart, ISaveManager saveManager,
            IFlowchartScenarioLocksListener flowchartScenarioLocksListener,
            IFlowchartPauseManager flowchartPauseManager)
        {
            _flowchart = flowchart;
            _saveManager = saveManager;
            _flowchartScenarioLocksListener = flowchartScenarioLocksListener;
            _flowchartPauseManager = flowchartPauseManager;
        }

        public override void Do()
        {
            // These are set up before Launch, so they are already in place when the flowchart
            // starts and runs its first blocks.
            _flowchartScenarioLocksListener.Initialize();
            _flowchartPauseManager.Initialize();
            _saveManager.Activate();
            _flowchart.Launch();
            // Completion is reported as soon as Launch returns, not when the flowchart finishes.
            OnDone();
        }
    }
}

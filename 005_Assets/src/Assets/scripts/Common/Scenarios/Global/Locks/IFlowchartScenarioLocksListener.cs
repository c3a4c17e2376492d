/*
 * Exposes one parameterless Initialize call for the flowchart scenario locks listener.
 */
namespace Assets.scripts.Common.Scenarios.Global.Locks
{
    public interface IFlowchartScenarioLocksListener
    {
        void Initialize();
    }
}

/*
 * Exposes one parameterless Initialize call for the flowchart pause manager.
 */
namespace Assets.scripts.Common.Scenarios.Global.Locks
{
    public interface IFlowchartPauseManager
    {
        void Initialize();
    }
}

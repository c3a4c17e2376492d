/*
 * Resets the Valentine fountain by setting the flowchart's integer variable "fountainscore" to
 * zero.
 */
namespace Match3Museum
{
    public class ValentineFountainManager : IValentineFountainManager
    {
        private readonly Fungus.IFlowchart _flowchart;

        public ValentineFountainManager(Fungus.IFlowchart flowchart)
        {
            _flowchart = flowchart;
        }

        public void Reset()
        {
            _flowchart.SetIntVariable("fountainscore", 0);
        }
    }
}

/*
 * Command that writes one integer into a named flowchart variable and calls OnDone right after.
 * The restoration states factory uses it to set <eventId>_levels_completed back to 0.
 */
using Fungus;

namespace Common
{
    public class SetIntFlowchartVariableCommand : Command
    {
        private readonly IFlowchart _flowchart;
        private readonly string _key;
        private readonly int _intVariable;

        public SetIntFlowchartVariableCommand(IFlowchart flowchart, string key, int intVariable)
        {
            _flowchart = flowchart;
            _key = key;
            _intVariable = intVariable;
        }

        public override void Do()
        {
            _flowchart.SetIntVariable(_key, _intVariable);
            OnDone();
        }
    }
}

/*
 * Command step that initializes the outline manager and then reports completion, so later steps
 * start only after Initialize returns.
 */
using Common;
namespace Match3
{
    public class InitOutlineManagerCommand : Command
    {
        private readonly IOutlineManager _outlineManager;

        public InitOutlineManagerCommand(IOutlineManager outlineManager)
        {
            _outlineManager = outlineManager;
        }

        public override void Do()
        {
            _outlineManager.Initialize();
            OnDone();
        }
    }
}

/*
 * A celebration state that runs a fixed list of commands: each Enter builds a fresh
 * ProcessingSequenceCommands, adds the commands to it in list order and starts it, and Exit clears
 * that processor.
 */
using System.Collections.Generic;
using Common;
namespace Assets.scripts.Common.States
{
	public class MultipleCommandsState : BaseCelebrationState
	{
        private List<ICommand> _commands;
        private ProcessingSequenceCommands _processingSequenceCommands;

        public MultipleCommandsState (CelebrationStates type, IContext context, List<ICommand> commands) : 
            base(type, context)
        {
            _commands = commands;
        }

        public override void Enter()
        {
            _processingSequenceCommands = new ProcessingSequenceCommands();
            foreach (var command in _commands)
            {
                _processingSequenceCommands.AddCommand(command);
            }

            _processingSequenceCommands.StartExecute();
        }

        public override void Exit()
        {
            // Exit needs Enter to have run first, since the processor is only created there.
            _processingSequenceCommands.Clear();
        }
	}
}

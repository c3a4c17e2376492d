/*
 * Runs a ProcessingSequenceCommands as a single scenario command. Execute subscribes to
 * AllCommandsDone and starts the sequence. The handler unsubscribes and calls Finish, so this
 * command finishes only once the whole sequence reports done.
 */
using System;
using Common;

namespace Assets.scripts.Common.Scenarios.Global.Commands
{
    public class PlayCommandsSequenceScenarioCommand : AbstractBaseScenarioCommand
    {
        private readonly ProcessingSequenceCommands _commands;

        public PlayCommandsSequenceScenarioCommand(ProcessingSequenceCommands commands)
        {
            _commands = commands;
        }

        public override void Execute()
        {
            // The handler is attached before StartExecute so that a sequence that completes inside
            // that call still reaches it.
            _commands.AllCommandsDone += HandleAllCommandsDone;
            _commands.StartExecute();
        }

        private void HandleAllCommandsDone(object sender, EventArgs e)
        {
            _commands.AllCommandsDone -= HandleAllCommandsDone;
            Finish();
        }
    }
}

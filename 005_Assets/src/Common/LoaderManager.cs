/*
 * Runs the added commands once through a ProcessingSequenceCommands. When they finish, it swaps in
 * a fresh sequence and raises LoaderDone.
 */
using System;

namespace Common
{
    public class LoaderManager : ILoaderManager
    {
        private ProcessingSequenceCommands _sequence = new ProcessingSequenceCommands();
        private bool _isLoading;

        public event EventHandler LoaderDone;

        public void AddCommand(ICommand command)
        {
            _sequence.AddCommand(command);
        }

        public void StartLoader(LoaderMode mode)
        {
            // A second start while loading is ignored; the mode argument is not used.
            if (_isLoading)
            {
                return;
            }
            _isLoading = true;
            _sequence.AllCommandsDone += HandleAllCommandsDone;
            _sequence.StartExecute();
        }

        private void HandleAllCommandsDone(object sender, EventArgs e)
        {
            _sequence.AllCommandsDone -= HandleAllCommandsDone;
            // The finished sequence is dropped, so commands added from now on wait for the next
            // StartLoader.
            _sequence = new ProcessingSequenceCommands();
            // The flag is cleared before LoaderDone is raised, so a handler can start the loader
            // again.
            _isLoading = false;
            var handler = LoaderDone;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}

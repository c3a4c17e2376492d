using System.Collections.Generic;
using Assets.scripts.Common.HUD.UpdateHudActions;
using Common;

namespace Assets.scripts.Common.HUD
{
    /// <summary>
    /// Queues HUD commands and runs them only while the HUD model is not busy.
    /// </summary>
    public class HudCommandsExecuter : IHudCommandsExecuter
    {
        private readonly IHudModel _hudModel;
        private readonly List<IUpdateHudCommand> _commands = new List<IUpdateHudCommand>();

        public HudCommandsExecuter(IHudModel hudModel)
        {
            _hudModel = hudModel;
            // The executer subscribes once and never unsubscribes, so it lives as long as the
            // model.
            _hudModel.BusyStateChanged += HandleHudModelBusyStateChanged;
        }

        private void HandleHudModelBusyStateChanged(object sender, EventArgsGeneric<bool> e)
        {
            TryToExecuteCommands();
        }

        public void Add(IUpdateHudCommand command)
        {
            _commands.Add(command);
            TryToExecuteCommands();
        }

        public void Clear()
        {
            _commands.Clear();
        }

        /// <summary>
        /// Commands run in the order they were added, each leaves the queue as it runs, and running
        /// stops while the HUD model is busy.
        /// </summary>
        private void TryToExecuteCommands()
        {
            if (_hudModel.BusyState)
            {
                return;
            }

            while (_commands.Count > 0 && !_hudModel.BusyState)
            {
                var command = _commands[0];
                _commands.RemoveAt(0);
                command.Do();
            }
            // If a command throws, the commands after it stay queued.
        }
    }
}

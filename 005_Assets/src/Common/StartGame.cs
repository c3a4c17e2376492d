using System;
using Match3Museum;

namespace Common
{
    /// <summary>
    /// Raises StartEvent once the boot list is done.
    /// </summary>
    public class StartGame : IStartGame
    {
        public StartGame(IGameInitializator gameInitializator)
        {
            gameInitializator.GameInitialized += (sender, e) => Start();
        }

        public event EventHandler StartEvent;

        public void Start()
        {
            StartEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}

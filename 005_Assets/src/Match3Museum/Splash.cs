using System;

namespace Match3Museum
{
    /// <summary>
    /// The loading screen ends when the boot list is done.
    /// </summary>
    public class Splash : ISplash
    {
        public Splash(IGameInitializator gameInitializator)
        {
            gameInitializator.GameInitialized += HandleGameInitialized;
        }

        public event EventHandler LoadingFinished;

        public bool Loaded { get; private set; }

        private void HandleGameInitialized(object sender, EventArgs e)
        {
            Loaded = true;
            var handler = LoadingFinished;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}

using System;

namespace Common
{
    /// <summary>
    /// Base of the game's step commands: Do starts the work, OnDone raises Done when it ends.
    /// </summary>
    public abstract class Command : ICommand
    {
        public event EventHandler Done;

        public abstract void Do();

        protected void OnDone()
        {
            var handler = Done;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}

using System;

namespace Match3Museum
{
    /// <summary>
    /// Runs the tutorial steps queued to it one at a time.
    /// </summary>
    public interface ITutorialManager
    {
        event EventHandler CommandAdded;
        event EventHandler CommandsDone;

        bool AnyCommandsActive { get; }

        void AddCommand(ITutorial tutorial);
    }
}

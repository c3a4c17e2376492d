/*
 * A Start call paired with a StartEvent for listeners.
 */
using System;

namespace Common
{
    public interface IStartGame
    {
        event EventHandler StartEvent;

        void Start();
    }
}

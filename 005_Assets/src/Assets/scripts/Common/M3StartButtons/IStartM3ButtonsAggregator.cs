/*
 * Registers IM3StartButtonController instances under string keys with an int priority, and removes
 * them by key. It returns the current controller and maps a controller back to its key, while
 * ControllerAdded and ControllerRemoved report changes.
 */
using System;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.M3StartButtons
{
    public interface IStartM3ButtonsAggregator
    {
        event EventHandler<EventArgsGeneric<IM3StartButtonController>> ControllerAdded;
        event EventHandler<EventArgsGeneric<IM3StartButtonController>> ControllerRemoved;

        void RemoveM3ButtonController(string key);
        void AddM3ButtonController(string key, IM3StartButtonController controller, int priority);

        IM3StartButtonController GetCurrentController();

        string GetKeyForController(IM3StartButtonController controller);
    }
}

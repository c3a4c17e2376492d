/*
 * Wraps a delegate as a command that runs it when it is not null and then always reports done
 * synchronously.
 */
using System;

namespace Common
{
    public class OneActionCommand: Command
    {
        private readonly Action _action;

        public OneActionCommand(Action action)
        {
            _action = action;
        }

        public override void Do()
        {
            if (_action != null)
            {
                _action();
            }

            OnDone();
        }
    }
}

using System;

namespace Common
{
    /// <summary>
    /// Calls a method that gets a callback; the command is done when the method calls it back. The
    /// name only labels the step.
    /// </summary>
    public class CommandCallMethod : Command
    {
        private readonly Action<Action> _method;

        public CommandCallMethod(string name, Action<Action> method)
        {
            _method = method;
        }

        public override void Do()
        {
            _method(OnDone);
        }
    }
}

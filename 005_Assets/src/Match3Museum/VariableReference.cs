/*
 * Pairs an int getter delegate with a setter delegate, exposed as `Get` and `Add`.
 */
using System;

namespace Match3Museum
{
    public sealed class VariableReference
    {
        public VariableReference(Func<int> getter, Action<int> setter)
        {
            Get = getter;
            Add = setter;
        }

        public Func<int> Get { get; private set; }
        public Action<int> Add { get; private set; }
    }
}

/*
 * Carries one or two typed values to event handlers; each value is set once in the constructor,
 * and outside code can only read it afterward.
 */
using System;

namespace Common
{
    public class EventArgsGeneric<T, U> : EventArgs
    {
        public EventArgsGeneric(T someFirstObject, U someSecondObject)
        {
            SomeFirstObject = someFirstObject;
            SomeSecondObject = someSecondObject;
        }

        public T SomeFirstObject { get; private set; }
        public U SomeSecondObject { get; private set; }
    }
    public class EventArgsGeneric<T> : EventArgs
    {
        public EventArgsGeneric(T _SomeObject)
        {
            SomeObject = _SomeObject;
        }

        public T SomeObject { get; private set; }
    }
}

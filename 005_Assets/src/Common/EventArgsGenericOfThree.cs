using System;

namespace Common
{
    /// <summary>
    /// Event args carrying three typed values set once at construction.
    /// </summary>
    public class EventArgsGeneric<T1, T2, T3> : EventArgs
    {
        public EventArgsGeneric(T1 object1, T2 object2, T3 object3)
        {
            Object1 = object1;
            Object2 = object2;
            Object3 = object3;
        }

        public T1 Object1 { get; private set; }

        public T2 Object2 { get; private set; }

        public T3 Object3 { get; private set; }
    }
}

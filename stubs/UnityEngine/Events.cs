// Stand-in for UnityEngine.Events' UnityAction and UnityEvent (Unity engine, not rebuilt): runtime listener lists, no persistent listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    [Serializable]
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> m_Listeners = new List<Delegate>();

        protected void Add(Delegate listener) => m_Listeners.Add(listener);
        protected void Remove(Delegate listener) => m_Listeners.Remove(listener);
        protected T[] Listeners<T>() => m_Listeners.ConvertAll(d => (T)(object)d).ToArray();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        /// <summary>
        /// Remove drops only the first equal entry, so a listener added twice is still called once
        /// after one RemoveListener. Unity's RemoveListener drops every runtime entry with the same
        /// target and method.
        /// </summary>
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() => Array.ForEach(Listeners<UnityAction>(), a => a());
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0) => Array.ForEach(Listeners<UnityAction<T0>>(), a => a(arg0));
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => Remove(call);
        public void Invoke(T0 arg0, T1 arg1) => Array.ForEach(Listeners<UnityAction<T0, T1>>(), a => a(arg0, arg1));
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1, T2> call) => Remove(call);
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) => Array.ForEach(Listeners<UnityAction<T0, T1, T2>>(), a => a(arg0, arg1, arg2));
    }
}

// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour (Unity engine, not rebuilt): lifecycle state, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_Destroyed ? throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.") : m_GameObject;
        public Transform transform => gameObject.m_Transform;

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public override string name
        {
            get => m_GameObject != null ? m_GameObject.name : base.name;
            set => (m_GameObject ?? (Object)this).SetName(value);
        }

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type, bool includeInactive = false) => gameObject.GetComponentInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) => gameObject.GetComponentsInChildren(includeInactive, results);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => gameObject.GetComponentsInChildren(type, includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T GetComponentInParent<T>(bool includeInactive) => gameObject.GetComponentInParent<T>(includeInactive);
        public Component GetComponentInParent(Type type, bool includeInactive = false) => gameObject.GetComponentInParent(type, includeInactive);
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject.SendMessage(methodName, value, options);

        internal virtual void ResetForClone(GameObject owner) => (m_GameObject, m_Destroyed) = (owner, false);

        internal virtual void Refresh()
        {
        }

        internal override void DestroyInternal() => EngineLoop.DestroyComponent(this);
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    Refresh();
                }
            }
        }

        public bool isActiveAndEnabled => IsOn();

        internal virtual bool IsOn() => m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_IsOn, m_Started, m_StartQueued, m_Dying;
        internal MessageTable m_Messages;
        internal List<Coroutine> m_Coroutines = new List<Coroutine>();

        public MonoBehaviour() => m_Messages = MessageTable.Get(GetType());

        internal override bool IsOn() => m_IsOn && !m_Destroyed;

        internal override void ResetForClone(GameObject owner)
        {
            base.ResetForClone(owner);
            m_Awoken = m_IsOn = m_Started = m_StartQueued = m_Dying = false;
            m_Coroutines = new List<Coroutine>();
        }

        // Brings Awake/OnEnable/OnDisable and coroutines in line with enabled and activeInHierarchy.
        internal override void Refresh()
        {
            if (m_Destroyed || m_Dying || m_GameObject == null || m_GameObject.m_Destroying)
            {
                return;
            }
            if (!m_GameObject.activeInHierarchy)
            {
                SetOn(false);
                StopAllCoroutines();
                return;
            }
            if (!m_Awoken)
            {
                m_Awoken = true;
                EngineLoop.Send(this, m_Messages.Awake);
            }
            SetOn(m_Enabled && !m_Destroyed && !m_Dying && m_GameObject.activeInHierarchy);
        }

        internal void SetOn(bool on)
        {
            if (on == m_IsOn)
            {
                return;
            }
            m_IsOn = on;
            EngineLoop.Send(this, on ? m_Messages.OnEnable : m_Messages.OnDisable);
            if (on && m_IsOn && !m_Started)
            {
                EngineLoop.QueueStart(this);
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = FindMethod(methodName, value != null ? 1 : 0);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return EngineLoop.Send(this, method, value != null ? new[] { value } : null) is IEnumerator e ? StartCoroutine(e, methodName) : null;
        }

        internal Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (m_Destroyed || m_Dying || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine) => m_Coroutines.FindAll(c => c.m_Routine == routine).ForEach(c => c.Stop());
        public void StopCoroutine(string methodName) => m_Coroutines.FindAll(c => c.m_MethodName == methodName).ForEach(c => c.Stop());
        public void StopAllCoroutines() => Array.ForEach(m_Coroutines.ToArray(), c => c.Stop());

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.m_Owner == this)
            {
                routine.Stop();
            }
        }

        public void Invoke(string methodName, float time) => Invoker.Add(this, methodName, time, 0f);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (repeatRate <= 0f)
            {
                Debug.LogError("InvokeRepeating: repeatRate must be greater than 0.");
                return;
            }
            Invoker.Add(this, methodName, time, repeatRate);
        }

        internal MethodInfo FindMethod(string methodName, int maxParams)
        {
            for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == methodName && m.GetParameters().Length <= maxParams && !m.IsGenericMethodDefinition)
                    {
                        return m;
                    }
                }
            }
            return null;
        }
    }
}

// Stand-in for Unity's player loop (Unity engine, not rebuilt): EngineLoop is this stand-in's own host API that runs frames and messages.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class MessageTable
    {
        private static readonly ConcurrentDictionary<Type, MessageTable> s_Cache = new ConcurrentDictionary<Type, MessageTable>();
        public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy, OnApplicationPause, OnApplicationFocus, OnApplicationQuit;
        public int Order;

        /// <summary>
        /// The order comes only from the DefaultExecutionOrder attribute in this stub; Unity also
        /// applies the Script Execution Order set in the Project Settings.
        /// </summary>
        public static MessageTable Get(Type type) => s_Cache.GetOrAdd(type, t => new MessageTable
        {
            Awake = Find(t, "Awake", null),
            OnEnable = Find(t, "OnEnable", null),
            Start = Find(t, "Start", null),
            Update = Find(t, "Update", null),
            FixedUpdate = Find(t, "FixedUpdate", null),
            LateUpdate = Find(t, "LateUpdate", null),
            OnDisable = Find(t, "OnDisable", null),
            OnDestroy = Find(t, "OnDestroy", null),
            OnApplicationPause = Find(t, "OnApplicationPause", typeof(bool)),
            OnApplicationFocus = Find(t, "OnApplicationFocus", typeof(bool)),
            OnApplicationQuit = Find(t, "OnApplicationQuit", null),
            Order = t.GetCustomAttribute<DefaultExecutionOrder>(true)?.order ?? 0
        });

        private static MethodInfo Find(Type type, string name, Type parameter)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Select(p => p.ParameterType).SequenceEqual(parameter == null ? Type.EmptyTypes : new[] { parameter }));
                if (m != null)
                {
                    return m;
                }
            }
            return null;
        }
    }

    public static class EngineLoop
    {
        public const float DefaultDeltaTime = 1f / 60f;
        internal enum Phase { None, FixedUpdate, Start, Update, Coroutines, LateUpdate, EndOfFrame, Destroy }

        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        private static readonly List<Object> s_PendingDestroy = new List<Object>();
        private static readonly List<KeyValuePair<Object, double>> s_TimedDestroy = new List<KeyValuePair<Object, double>>();
        internal static Phase s_Phase;
        internal static long s_FixedSteps;

        public static bool QuitRequested { get; internal set; }
        public static bool InFrame => s_Phase != Phase.None;

        public static void Frame() => Frame(DefaultDeltaTime);

        /// <summary>Runs one frame; like Unity, Time.deltaTime is capped by Time.maximumDeltaTime (1/3 s by default) and scaled by timeScale.</summary>
        public static void Frame(float deltaTime)
        {
            if (InFrame)
            {
                throw new InvalidOperationException("EngineLoop.Frame cannot be called from inside a frame.");
            }
            try
            {
                Time.BeginFrame(deltaTime);
                Input.BeginFrame();
                s_Phase = Phase.FixedUpdate;
                while (Time.BeginFixedStep())
                {
                    Run(m => m.FixedUpdate);
                    s_FixedSteps++;
                    Time.EndFixedStep();
                    Coroutine.Step(Coroutine.Kind.Fixed);
                }
                // Pending Start calls run only after the fixed steps, and Run skips behaviours
                // that have not started, so a new behaviour gets no FixedUpdate in its first
                // frame. Unity calls Start before the first FixedUpdate.
                s_Phase = Phase.Start;
                RunPendingStarts();
                s_Phase = Phase.Update;
                Run(m => m.Update);
                s_Phase = Phase.Coroutines;
                Coroutine.Step(Coroutine.Kind.NextFrame);
                Invoker.Step();
                s_Phase = Phase.LateUpdate;
                Run(m => m.LateUpdate);
                s_Phase = Phase.EndOfFrame;
                Coroutine.Step(Coroutine.Kind.EndOfFrame);
                s_Phase = Phase.Destroy;
                ProcessDestroys();
            }
            finally
            {
                Time.EndFixedStep();
                s_Phase = Phase.None;
                s_Behaviours.RemoveAll(b => b.m_Destroyed);
            }
        }

        /// <summary>Sends OnApplicationQuit to live behaviours, raises Application.quitting and saves PlayerPrefs.</summary>
        public static void Quit()
        {
            Broadcast(m => m.OnApplicationQuit, null);
            Application.RaiseQuitting();
            PlayerPrefs.Save();
        }

        /// <summary>Sends OnApplicationPause(paused) to live behaviours.</summary>
        public static void ApplicationPause(bool paused) => Broadcast(m => m.OnApplicationPause, new object[] { paused });

        /// <summary>Marks every GameObject, component and ScriptableObject destroyed without sending messages, and resets Time, coroutines, invokes, Random, Resources' cache and PlayerPrefs' in-memory cache.</summary>
        public static void Reset()
        {
            if (InFrame)
            {
                throw new InvalidOperationException("EngineLoop.Reset cannot be called from inside a frame.");
            }
            foreach (GameObject go in GameObject.s_All)
            {
                go.m_Components.ForEach(c => c.m_Destroyed = true);
                go.m_Destroyed = true;
            }
            ScriptableObject.s_All.ForEach(so => so.m_Destroyed = true);
            GameObject.s_All.Clear();
            ScriptableObject.s_All.Clear();
            s_Behaviours.Clear();
            s_PendingStart.Clear();
            s_PendingDestroy.Clear();
            s_TimedDestroy.Clear();
            s_FixedSteps = 0;
            Coroutine.ResetAll();
            Invoker.ResetAll();
            Time.ResetAll();
            Random.ResetState();
            Resources.ClearCache();
            PlayerPrefs.DropCache();
            Application.ResetEvents();
            QuitRequested = false;
        }

        internal static void Register(MonoBehaviour mb)
        {
            int i = s_Behaviours.Count;
            while (i > 0 && s_Behaviours[i - 1].m_Messages.Order > mb.m_Messages.Order)
            {
                i--;
            }
            s_Behaviours.Insert(i, mb);
        }

        internal static void QueueStart(MonoBehaviour mb)
        {
            if (!mb.m_StartQueued)
            {
                mb.m_StartQueued = true;
                s_PendingStart.Add(mb);
            }
        }

        private static void RunPendingStarts()
        {
            while (s_PendingStart.Count > 0)
            {
                MonoBehaviour[] batch = s_PendingStart.OrderBy(b => b.m_Messages.Order).ToArray();
                s_PendingStart.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    mb.m_StartQueued = false;
                    if (!mb.m_Destroyed && !mb.m_Started && mb.m_IsOn)
                    {
                        mb.m_Started = true;
                        if (Send(mb, mb.m_Messages.Start) is IEnumerator routine && mb.m_IsOn)
                        {
                            mb.StartCoroutine(routine);
                        }
                    }
                }
            }
        }

        private static void Run(Func<MessageTable, MethodInfo> message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (message(mb.m_Messages) != null && mb.m_IsOn && mb.m_Started && !mb.m_Destroyed)
                {
                    Send(mb, message(mb.m_Messages));
                }
            }
        }

        private static void Broadcast(Func<MessageTable, MethodInfo> message, object[] args)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (message(mb.m_Messages) != null && !mb.m_Destroyed && mb.m_Awoken && mb.m_GameObject.activeInHierarchy)
                {
                    Send(mb, message(mb.m_Messages), args);
                }
            }
        }

        internal static object Send(Object target, MethodInfo method, object[] args = null)
        {
            try
            {
                return method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e, target);
                return null;
            }
        }

        private static List<GameObject> Tree(GameObject root, List<GameObject> list)
        {
            list.Add(root);
            root.m_Transform.m_Children.ForEach(child => Tree(child.m_GameObject, list));
            return list;
        }

        internal static void RefreshTree(GameObject root)
        {
            foreach (GameObject go in Tree(root, new List<GameObject>()))
            {
                Array.ForEach(go.m_Components.ToArray(), c => c.Refresh());
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj is Transform || t <= 0f && !InFrame)
            {
                DestroyNow(obj);
            }
            else if (t > 0f)
            {
                s_TimedDestroy.Add(new KeyValuePair<Object, double>(obj, Time.timeAsDouble + t));
            }
            else if (!obj.m_DestroyPending)
            {
                obj.m_DestroyPending = true;
                s_PendingDestroy.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (Object.IsAlive(obj))
            {
                obj.m_DestroyPending = false;
                obj.DestroyInternal();
            }
        }

        private static void ProcessDestroys()
        {
            double now = Time.timeAsDouble + 1e-6;
            s_PendingDestroy.AddRange(s_TimedDestroy.Where(p => p.Value <= now).Select(p => p.Key));
            s_TimedDestroy.RemoveAll(p => p.Value <= now);
            while (s_PendingDestroy.Count > 0)
            {
                Object[] batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                Array.ForEach(batch, DestroyNow);
            }
        }

        // OnDisable for the whole hierarchy, then OnDestroy (for behaviours that had Awake), then everything is marked destroyed.
        internal static void DestroyGameObject(GameObject root)
        {
            if (root.m_Destroying)
            {
                return;
            }
            List<GameObject> tree = Tree(root, new List<GameObject>());
            tree.ForEach(go => go.m_Destroying = true);
            MonoBehaviour[] behaviours = tree.SelectMany(go => go.m_Components).OfType<MonoBehaviour>().Where(mb => !mb.m_Destroyed).ToArray();
            Array.ForEach(behaviours, mb => mb.SetOn(false));
            Array.ForEach(behaviours, Retire);
            Array.ForEach(behaviours, mb => Send(mb, mb.m_Awoken ? mb.m_Messages.OnDestroy : null));
            root.m_Transform.DetachRaw();
            foreach (GameObject go in tree)
            {
                go.m_Components.ForEach(c => c.m_Destroyed = true);
                go.m_Destroyed = true;
            }
            GameObject.s_NeedsCompact = true;
        }

        private static void Retire(MonoBehaviour mb)
        {
            mb.m_Dying = true;
            mb.StopAllCoroutines();
            Invoker.Cancel(mb, null);
        }

        internal static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.m_Dying)
                {
                    return;
                }
                mb.SetOn(false);
                Retire(mb);
                Send(mb, mb.m_Awoken ? mb.m_Messages.OnDestroy : null);
            }
            c.m_GameObject?.m_Components.Remove(c);
            c.m_Destroyed = true;
        }
    }
}

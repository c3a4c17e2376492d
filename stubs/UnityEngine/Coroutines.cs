// Stand-in for UnityEngine's coroutine types, yield instructions, AsyncOperation and Invoke timers (Unity engine, not rebuilt).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) => m_Seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        private Action<AsyncOperation> m_Completed;

        public bool isDone { get; private set; }
        /// <summary>
        /// Gives only 0 or 1 in this stub, unlike Unity, which reports fractional progress while
        /// the operation is loading.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
        public int priority { get; set; }

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone)
                {
                    value?.Invoke(this);
                }
                else
                {
                    m_Completed += value;
                }
            }
            remove => m_Completed -= value;
        }

        internal void SetDone()
        {
            if (!isDone)
            {
                isDone = true;
                m_Completed?.Invoke(this);
                m_Completed = null;
            }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Kind { None, NextFrame, Seconds, EndOfFrame, Fixed, Async, Coroutine }

        private static readonly List<Coroutine> s_Active = new List<Coroutine>();
        private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        private List<Coroutine> m_Waiters;
        private Kind m_Kind;
        private long m_Mark;
        private double m_Until;
        private AsyncOperation m_Operation;
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal bool m_Done;

        private Coroutine()
        {
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            c.m_Stack.Push(routine);
            owner.m_Coroutines.Add(c);
            s_Active.Add(c);
            c.Advance();
            return c;
        }

        // Runs the routine to its next wait; a yielded IEnumerator runs as a sub-routine in the same frame.
        private void Advance()
        {
            m_Kind = Kind.None;
            while (!m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, m_Owner);
                    Finish();
                    return;
                }
                if (m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    m_Stack.Pop();
                }
                else if (top.Current is IEnumerator nested)
                {
                    m_Stack.Push(nested);
                }
                else
                {
                    Wait(top.Current);
                    return;
                }
                if (m_Stack.Count == 0)
                {
                    Finish();
                }
            }
        }

        private void Wait(object instruction)
        {
            (m_Kind, m_Mark) = (Kind.NextFrame, Time.frameCount);
            switch (instruction)
            {
                case WaitForSeconds w:
                    (m_Kind, m_Until) = (Kind.Seconds, Time.timeAsDouble + w.m_Seconds);
                    break;
                case WaitForEndOfFrame _:
                    (m_Kind, m_Mark) = (Kind.EndOfFrame, EngineLoop.InFrame && EngineLoop.s_Phase < EngineLoop.Phase.EndOfFrame ? Time.frameCount : Time.frameCount + 1);
                    break;
                case WaitForFixedUpdate _:
                    (m_Kind, m_Mark) = (Kind.Fixed, EngineLoop.s_FixedSteps);
                    break;
                case AsyncOperation op:
                    (m_Kind, m_Operation) = (Kind.Async, op);
                    break;
                case Coroutine other when !other.m_Done && other != this:
                    m_Kind = Kind.Coroutine;
                    (other.m_Waiters = other.m_Waiters ?? new List<Coroutine>()).Add(this);
                    break;
            }
        }

        private bool Ready(Kind phase)
        {
            if (m_Done || phase != Kind.NextFrame)
            {
                return !m_Done && m_Kind == phase && (phase == Kind.Fixed ? EngineLoop.s_FixedSteps > m_Mark : Time.frameCount >= m_Mark);
            }
            return Time.frameCount > m_Mark && (m_Kind == Kind.NextFrame
                || m_Kind == Kind.Seconds && Time.timeAsDouble + 1e-6 >= m_Until
                || m_Kind == Kind.Async && m_Operation.isDone);
        }

        internal static void Step(Kind phase)
        {
            foreach (Coroutine c in s_Active.ToArray())
            {
                if (c.Ready(phase))
                {
                    c.Advance();
                }
            }
            s_Active.RemoveAll(c => c.m_Done);
        }

        // A finished routine resumes its waiters at once; a stopped one lets them go on next frame.
        private void Finish() => End(true);
        internal void Stop() => End(false);

        private void End(bool finished)
        {
            if (m_Done)
            {
                return;
            }
            m_Done = true;
            m_Stack.Clear();
            m_Operation = null;
            m_Owner.m_Coroutines.Remove(this);
            foreach (Coroutine w in (m_Waiters ?? new List<Coroutine>()).Where(w => !w.m_Done && w.m_Kind == Kind.Coroutine))
            {
                if (finished)
                {
                    w.Advance();
                }
                else
                {
                    (w.m_Kind, w.m_Mark) = (Kind.NextFrame, Time.frameCount);
                }
            }
            m_Waiters = null;
        }

        internal static void ResetAll()
        {
            s_Active.ForEach(c => c.m_Done = true);
            s_Active.Clear();
        }
    }

    internal static class Invoker
    {
        private sealed class Entry
        {
            public MonoBehaviour Target;
            public string Name;
            public double Time;
            public float Repeat;
            public bool Cancelled;
        }

        private static readonly List<Entry> s_Entries = new List<Entry>();

        public static void Add(MonoBehaviour target, string name, float delay, float repeat)
        {
            s_Entries.Add(new Entry { Target = target, Name = name, Time = UnityEngine.Time.timeAsDouble + Math.Max(delay, 0f), Repeat = repeat });
        }

        public static void Cancel(MonoBehaviour target, string name) => s_Entries.FindAll(e => Matches(e, target, name)).ForEach(e => e.Cancelled = true);
        public static void ResetAll() => s_Entries.Clear();
        private static bool Matches(Entry e, MonoBehaviour target, string name) => ReferenceEquals(e.Target, target) && (name == null || e.Name == name);

        public static void Step()
        {
            double now = UnityEngine.Time.timeAsDouble + 1e-6;
            foreach (Entry e in s_Entries.ToArray())
            {
                if (e.Cancelled || e.Time > now)
                {
                    continue;
                }
                MethodInfo m = e.Target.m_Destroyed || e.Target.m_Dying ? null : e.Target.FindMethod(e.Name, 0);
                e.Cancelled = e.Repeat <= 0f || m == null;
                e.Time += e.Repeat;
                if (m == null && !e.Target.m_Destroyed && !e.Target.m_Dying)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Target.GetType().Name + "." + e.Name + " couldn't be called.");
                }
                EngineLoop.Send(e.Target, m);
            }
            s_Entries.RemoveAll(e => e.Cancelled);
        }
    }
}

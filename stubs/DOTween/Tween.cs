// Stand-in for DOTween's tweens (Demigiant DOTween, not rebuilt): a tween moves through its delay and duration on the time DOTween gives it; a tweener sets one value, a sequence runs tweens and callbacks on a timeline.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Linear = 1, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad
    }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal float m_Delay;
        internal Ease m_Ease = Ease.OutQuad;
        internal UnityEngine.Object m_Target;
        internal bool m_Started, m_Completed, m_Killed, m_Nested;
        private float m_Position;

        internal abstract float Duration { get; }
        internal float FullDuration => m_Delay + Duration;

        internal abstract void Begin();

        /// <summary>Shows the tween at this many seconds past its delay, 0 to Duration.</summary>
        internal abstract void Apply(float time);

        internal void Advance(float deltaTime) => Goto(m_Position + deltaTime);

        // The position counts from the tween's start, delay included; reaching the end completes the tween.
        internal void Goto(float position)
        {
            m_Position = position;
            if (m_Killed || m_Completed || position < m_Delay)
            {
                return;
            }
            if (!m_Started)
            {
                m_Started = true;
                Begin();
            }
            bool end = position >= FullDuration;
            Apply(end ? Duration : position - m_Delay);
            if (end && !m_Killed)
            {
                m_Completed = true;
                onComplete?.Invoke();
            }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2f);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return t * (2f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) / 2f;
                default: return t;
            }
        }
    }

    public class Tweener : Tween
    {
        private readonly Action m_Begin;
        private readonly Action<float> m_Apply;
        private readonly float m_Duration;

        // begin reads the start value; apply sets the value at an eased fraction from start to end.
        internal Tweener(Action begin, Action<float> apply, float duration) => (m_Begin, m_Apply, m_Duration) = (begin, apply, Mathf.Max(duration, 0f));

        internal override float Duration => m_Duration;
        internal override void Begin() => m_Begin();
        internal override void Apply(float time) => m_Apply(Evaluate(m_Ease, m_Duration > 0f ? time / m_Duration : 1f));
    }

    public sealed class Sequence : Tween
    {
        private sealed class Entry
        {
            public float Start;
            public Tween Tween;
            public TweenCallback Callback;
            public bool Fired;
        }

        private readonly List<Entry> m_Entries = new List<Entry>();
        private float m_LastStart;

        internal Sequence()
        {
        }

        internal override float Duration => m_Entries.Count == 0 ? 0f : m_Entries.Max(e => e.Start + (e.Tween?.FullDuration ?? 0f));

        public Sequence Append(Tween t) => Add(m_LastStart = Duration, t, null);
        public Sequence Join(Tween t) => Add(m_LastStart, t, null);
        public Sequence AppendCallback(TweenCallback callback) => Add(Duration, null, callback);

        // A tween put in a sequence is run by it from then on, not by DOTween.
        private Sequence Add(float start, Tween tween, TweenCallback callback)
        {
            if (tween != null)
            {
                tween.m_Nested = true;
            }
            m_Entries.Add(new Entry { Start = start, Tween = tween, Callback = callback });
            return this;
        }

        internal override void Begin()
        {
        }

        internal override void Apply(float time)
        {
            foreach (Entry e in m_Entries.ToArray())
            {
                if (m_Killed || time < e.Start)
                {
                    continue;
                }
                if (e.Tween != null)
                {
                    e.Tween.Goto(time - e.Start);
                }
                else if (!e.Fired)
                {
                    e.Fired = true;
                    e.Callback?.Invoke();
                }
            }
        }
    }
}

// Stand-in for DOTween's entry point (Demigiant DOTween, not rebuilt): new tweens run on a hidden engine object, moved on by the scaled delta time each frame; a tween whose target is destroyed, or that throws, is killed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> s_Tweens = new List<Tween>();
        private static DOTweenComponent s_Engine;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) => To(getter, setter, endValue, duration, Mathf.LerpUnclamped, null);
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) => To(getter, setter, endValue, duration, Vector3.LerpUnclamped, null);
        public static Sequence Sequence() => Add(new Sequence());

        // The one tween engine: the start value is read when the tween starts, after its delay.
        internal static Tweener To<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, UnityEngine.Object target)
        {
            T start = default(T);
            return Add(new Tweener(() => start = getter(), t => setter(t < 1f ? lerp(start, endValue, t) : endValue), duration) { m_Target = target });
        }

        // The engine object is made again after EngineLoop.Reset destroyed it; the tweens of before go with it.
        private static T Add<T>(T tween) where T : Tween
        {
            if (s_Engine == null)
            {
                s_Tweens.Clear();
                s_Engine = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            s_Tweens.Add(tween);
            return tween;
        }

        private static void Step(float deltaTime)
        {
            foreach (Tween tween in s_Tweens.ToArray())
            {
                if (tween.m_Nested || tween.m_Killed || tween.m_Completed)
                {
                    continue;
                }
                if (!ReferenceEquals(tween.m_Target, null) && !tween.m_Target)
                {
                    tween.m_Killed = true;
                    continue;
                }
                try
                {
                    tween.Advance(deltaTime);
                }
                catch (Exception e)
                {
                    tween.m_Killed = true;
                    Debug.LogWarning("DOTween: a tween was killed because it threw: " + e.Message);
                }
            }
            s_Tweens.RemoveAll(t => t.m_Nested || t.m_Killed || t.m_Completed);
        }

        private sealed class DOTweenComponent : MonoBehaviour
        {
            private void Update() => Step(Time.deltaTime);
        }
    }
}

// Stand-in for UnityEngine's Animator, AnimatorStateInfo, RuntimeAnimatorController and AnimationClip (Unity engine, not rebuilt): no state machine or curves; the animator keeps the state it was told to play, that state's time and its parameters.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        public float length { get; internal set; }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; internal set; } = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;
        internal float m_Time;
        internal float m_Length;

        public int fullPathHash => Animator.StringToHash(Animator.BaseLayer + m_Name);
        public float length => m_Length;
        public float normalizedTime => m_Length > 0f ? m_Time / m_Length : 0f;
    }

    public sealed class Animator : Behaviour
    {
        internal const string BaseLayer = "Base Layer.";
        // A state with no clip of its name in the controller is taken to last this long.
        private const float DefaultStateLength = 1f;
        private static readonly ConcurrentDictionary<int, string> s_Names = new ConcurrentDictionary<int, string>();
        private Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
        private string m_State = "";
        private float m_Time;
        private float m_Speed = 1f;
        private double m_SyncedAt;
        private bool m_Running;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public int layerCount => 1;

        public float speed
        {
            get => m_Speed;
            set
            {
                Sync();
                m_Speed = value;
            }
        }

        /// <summary>FNV-1a of the name; the name is remembered so Play can take the hash.</summary>
        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name)
            {
                hash = (hash ^ c) * 16777619;
            }
            s_Names[(int)hash] = name;
            return (int)hash;
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => SetState(stateName, normalizedTime);
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) => SetState(s_Names.TryGetValue(stateNameHash, out string name) ? name : "", normalizedTime);

        // The transition is not blended: the state starts at once.
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) => SetState(stateName, normalizedTimeOffset);

        public void SetTrigger(string name) => m_Parameters[name] = true;
        public void SetInteger(string name, int value) => m_Parameters[name] = value;
        public void SetFloat(string name, float value) => m_Parameters[name] = value;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Sync();
            return new AnimatorStateInfo { m_Name = m_State, m_Time = m_Time, m_Length = StateLength() };
        }

        /// <summary>Moves the current state on by deltaTime times speed, on top of the time the player loop has run.</summary>
        public void Update(float deltaTime)
        {
            Sync();
            m_Time += deltaTime * m_Speed;
        }

        public void Rebind()
        {
            Sync();
            (m_State, m_Time) = ("", 0f);
            m_Parameters.Clear();
        }

        // A name may carry the layer ("Base Layer.Open"); negative infinity keeps the time of a state that is already playing and starts any other at 0.
        private void SetState(string stateName, float normalizedTime)
        {
            Sync();
            stateName = stateName != null && stateName.StartsWith(BaseLayer) ? stateName.Substring(BaseLayer.Length) : stateName ?? "";
            bool same = stateName == m_State;
            m_State = stateName;
            m_Time = !float.IsNegativeInfinity(normalizedTime) ? normalizedTime * StateLength() : same ? m_Time : 0f;
        }

        private float StateLength()
        {
            AnimationClip clip = runtimeAnimatorController != null ? runtimeAnimatorController.animationClips.FirstOrDefault(c => c != null && c.name == m_State) : null;
            return clip != null ? clip.length : DefaultStateLength;
        }

        // The state's time follows the player loop's time while the animator is enabled on an active object.
        private void Sync()
        {
            double now = Time.timeAsDouble;
            if (m_Running)
            {
                m_Time += (float)(now - m_SyncedAt) * m_Speed;
            }
            m_SyncedAt = now;
            m_Running = isActiveAndEnabled;
        }

        internal override void Refresh() => Sync();

        internal override void ResetForClone(GameObject owner)
        {
            base.ResetForClone(owner);
            m_Parameters = new Dictionary<string, object>(m_Parameters);
            m_Running = false;
        }
    }
}

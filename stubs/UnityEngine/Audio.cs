// Stand-in for UnityEngine's AudioSource (Unity engine, not rebuilt): no sound; a played clip counts as playing for its length in real time, or until stopped when it loops.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        private float m_Volume = 1f;
        private double m_StartedAt = -1;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        public float volume
        {
            get => m_Volume;
            set => m_Volume = Mathf.Clamp01(value);
        }

        public bool isPlaying => m_StartedAt >= 0 && clip != null && (loop || Time.realtimeSinceStartupAsDouble - m_StartedAt < clip.length);

        public void Play() => m_StartedAt = clip != null && isActiveAndEnabled ? Time.realtimeSinceStartupAsDouble : -1;
        public void Stop() => m_StartedAt = -1;

        // Disabling the source or its object stops it.
        internal override void Refresh() => m_StartedAt = IsOn() ? m_StartedAt : -1;
    }
}

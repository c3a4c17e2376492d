// Stand-in for UnityEngine's ParticleSystem (Unity engine, not rebuilt): no particles; it plays from Play until Stop.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}

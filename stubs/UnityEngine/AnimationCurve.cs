// Stand-in for UnityEngine's AnimationCurve and the physics hit and collider types (Unity engine, not rebuilt): a curve of straight segments between its keys, evaluated clamped; the hits and the terrain collider carry nothing, as nothing casts rays.
using System.Linq;

namespace UnityEngine
{
    public struct Keyframe
    {
        public Keyframe(float time, float value) => (this.time, this.value) = (time, value);

        public float time { get; set; }
        public float value { get; set; }
    }

    public class AnimationCurve
    {
        public AnimationCurve(params Keyframe[] keys) => this.keys = keys.OrderBy(k => k.time).ToArray();

        public Keyframe[] keys { get; set; }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) => new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));

        public float Evaluate(float time)
        {
            for (var i = 1; i < keys.Length; i++)
            {
                if (time < keys[i].time)
                {
                    return time <= keys[i - 1].time ? keys[i - 1].value : Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
                }
            }
            return keys.Length > 0 ? keys[keys.Length - 1].value : 0f;
        }
    }

    public struct RaycastHit
    {
    }

    public struct RaycastHit2D
    {
    }

    public class TerrainCollider : Component
    {
    }
}

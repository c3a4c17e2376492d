// Stand-in for UnityEngine's Random (Unity engine, not rebuilt): seedable random values over System.Random.
using System;

namespace UnityEngine
{
    public static class Random
    {
        // The state is the seed plus the number of draws taken from it, so it can be replayed.
        [Serializable]
        public struct State
        {
            [SerializeField] internal int seed;
            [SerializeField] internal long draws;
        }

        private static System.Random s_Rng;
        private static State s_State;

        static Random() => ResetState();

        internal static void ResetState() => InitState(Environment.TickCount ^ Guid.NewGuid().GetHashCode());

        public static void InitState(int seed)
        {
            s_State = new State { seed = seed };
            s_Rng = new System.Random(seed);
        }

        public static State state
        {
            get => s_State;
            set
            {
                InitState(value.seed);
                while (s_State.draws < value.draws)
                {
                    Next();
                }
            }
        }

        private static int Next()
        {
            s_State.draws++;
            return s_Rng.Next();
        }

        public static float value => Next() / (float)(int.MaxValue - 1);
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;
        public static Quaternion rotation => rotationUniform;

        public static int Range(int minInclusive, int maxExclusive)
        {
            long range = Math.Abs((long)maxExclusive - minInclusive);
            long r = range <= int.MaxValue ? ((long)Next() * range) >> 31 : (((long)Next() << 31) | (uint)Next()) % range;
            return minInclusive < maxExclusive ? (int)(minInclusive + r) : (int)(minInclusive - r);
        }

        public static Quaternion rotationUniform
        {
            get
            {
                float u1 = value, u2 = value * 2f * Mathf.PI, u3 = value * 2f * Mathf.PI, a = Mathf.Sqrt(1f - u1), b = Mathf.Sqrt(u1);
                return new Quaternion(a * Mathf.Sin(u2), a * Mathf.Cos(u2), b * Mathf.Sin(u3), b * Mathf.Cos(u3));
            }
        }
    }
}

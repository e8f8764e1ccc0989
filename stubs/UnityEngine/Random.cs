// Stand-in for UnityEngine.Random (Unity engine): a seedable generator that really draws, with Unity's ranges
// (int Range excludes max, float Range includes it).
using System;

namespace UnityEngine
{
    public static class Random
    {
        [Serializable]
        public struct State
        {
            public int seed;
            public int draws;
        }

        private static System.Random _random = new System.Random();
        private static State _state;

        public static void InitState(int seed)
        {
            _random = new System.Random(seed);
            _state = new State { seed = seed };
        }

        public static State state
        {
            get => _state;
            set
            {
                _random = new System.Random(value.seed);
                _state = new State { seed = value.seed };
                for (var i = 0; i < value.draws; i++)
                    Next();
            }
        }

        /// <summary>
        /// NextDouble stays below 1, so the value here is never 1, while Unity's value may return
        /// 1.
        /// </summary>
        public static float value => (float)Next();

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive >= maxExclusive)
                return minInclusive;
            return minInclusive + (int)Math.Floor(Next() * (maxExclusive - minInclusive));
        }

        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)Next() * (maxInclusive - minInclusive);

        private static double Next()
        {
            _state.draws++;
            return _random.NextDouble();
        }
    }
}

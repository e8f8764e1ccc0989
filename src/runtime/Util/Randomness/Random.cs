using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVALOR.Core.Util.Randomness
{
    // The game's draws come from UnityEngine.Random, whose seeded state is saved with the game (RandomService);
    // the non-deterministic draws are for looks only and leave that sequence untouched.
    public static class Random
    {
        private static readonly System.Random NonDeterministic = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => UnityEngine.Random.Range(minInclusive, maxExclusive);

        public static float Range(float minInclusive, float maxInclusive) => UnityEngine.Random.Range(minInclusive, maxInclusive);

        public static bool NextBool() => Range(0, 2) == 1;

        public static int NonDeterministicRange(int minInclusive, int maxExclusive)
        {
            return minInclusive >= maxExclusive ? minInclusive : NonDeterministic.Next(minInclusive, maxExclusive);
        }

        public static float NonDeterministicRange(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float) NonDeterministic.NextDouble() * (maxInclusive - minInclusive);
        }

        // count distinct values within [minInclusive, maxInclusive], ascending, each at least minDifference apart
        public static IList<int> UniqueRandomRangeWithMinDifference(int minInclusive, int maxInclusive, int count, int minDifference)
        {
            var step = Math.Max(minDifference, 1);
            var slack = Math.Max(maxInclusive - minInclusive - (count - 1) * step, 0);
            return Enumerable.Range(0, count)
                .Select(_ => Range(0, slack + 1))
                .OrderBy(offset => offset)
                .Select((offset, index) => minInclusive + offset + index * step)
                .ToList();
        }
    }
}

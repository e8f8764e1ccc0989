/*
 * Computes the wait between herd spawns as a parabola over the current herd size.
 */
using UnityEngine;

namespace RALVALOR.Core.Models.Animals
{
    public static class HerdGrowthCalculator
    {
        public static int TicksUntilNextSpawn(int x, int min, int max, int capacity)
        {
            if (x < 0 || x > capacity) throw new System.ArgumentException($"is not in range", nameof(x));

            var m = capacity / 2f;

            // The minimum sits at half capacity: with min 10, max 100 and capacity 10, sizes 0, 5
            // and 10 give 100, 10 and 100 ticks; the float result is truncated.
            return (int) ((max - min) / Mathf.Pow(m, 2) * Mathf.Pow(x, 2) - 2 * (max - min) / m * x + max);
        }
    }
}

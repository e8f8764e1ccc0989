/*
 * Random choices over floats and sequences, each drawing from the game's seeded Random, so every
 * call advances the sequence that is saved with the game.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVALOR.Core.Util.Randomness
{
    public static class RandomExtensions
    {
        /// <summary>
        /// Unity's float Range includes 1, so probability 1 fails only on an exact draw of 1, and
        /// probability 0 never passes.
        /// </summary>
        public static bool Evaluate(this float probability) => Random.Range(0f, 1f) < probability;

        public static T TakeRandomOne<T>(this IEnumerable<T> source)
        {
            var items = source as IList<T> ?? source.ToList();
            return items.Count == 0 ? default : items[Random.Range(0, items.Count)];
        }

        // an element drawn with a chance proportional to its weight; default if no element has a positive weight
        public static T TakeRandomOne<T>(this IEnumerable<T> source, Func<T, float> weight)
        {
            var items = source.Select(item => (item, weight: weight(item))).Where(entry => entry.weight > 0).ToList();
            if (items.Count == 0) return default;

            var draw = Random.Range(0f, items.Sum(entry => entry.weight));
            foreach (var (item, itemWeight) in items)
            {
                // With weights 1 and 3 and a draw of 2.5, the first item is skipped (2.5 ≥ 1,
                // leaving 1.5) and the second is taken. The return after the loop covers a draw
                // equal to the total.
                if (draw < itemWeight) return item;
                draw -= itemWeight;
            }
            return items[items.Count - 1].item;
        }

        // up to count distinct elements in random order
        public static IList<T> TakeRandom<T>(this IEnumerable<T> source, int count)
        {
            var items = source.ToList();
            var taken = Math.Clamp(count, 0, items.Count);
            for (var i = 0; i < taken; i++)
            {
                // Swaps a random not-yet-taken item into slot i, a partial Fisher-Yates shuffle;
                // the first taken slots are the result.
                var j = Random.Range(i, items.Count);
                (items[i], items[j]) = (items[j], items[i]);
            }
            return items.GetRange(0, taken);
        }

        public static IList<T> Shuffle<T>(this IList<T> list)
        {
            for (var i = list.Count - 1; i > 0; i--)
            {
                var j = Random.Range(0, i + 1);
                (list[i], list[j]) = (list[j], list[i]);
            }
            return list;
        }
    }
}

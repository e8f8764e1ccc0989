/*
 * Wraps a set in a thread-tracking decorator when the game settings enable race-condition
 * detection, and otherwise returns the same set unchanged.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Util.Collections
{
    public static class RaceConditionsDetectingCollections
    {
        public static ISet<T> DetectRaceConditions<T>(this ISet<T> set)
        {
            if (GameSettings.DetectRaceConditions)
            {
                return new RaceConditionsDetectingSet<T>(set);
            }

            return set;
        }
    }
}

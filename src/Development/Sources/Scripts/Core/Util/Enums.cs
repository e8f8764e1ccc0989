/*
 * Exposes an enum type's values and a last-value test. Both read from a per-type array that a
 * static constructor builds once and then reuses.
 */
using System.Collections.Generic;
using System.Linq;

namespace RALVALOR.Core.Util
{
    public static class Enums
    {
        public static IEnumerable<T> GetValues<T>() where T : System.Enum
        {
            return EnumArrayCache<T>.GetValues();
        }

        public static bool IsLast<T>(this T element) where T : System.Enum
        {
            var elements = EnumArrayCache<T>.GetValues();
            // Last means last in Enum.GetValues order, which sorts by underlying value. An enum
            // with no members gives false.
            return elements.Length > 0 && elements.GetValue(elements.Length - 1).Equals(element);
        }
    }

    internal static class EnumArrayCache<T> where T : System.Enum
    {
        private static readonly T[] Values;

        public static T[] GetValues()
        {
            return Values;
        }

        static EnumArrayCache()
        {
            // Runs once per closed type T, so later calls return the same array without
            // reflection.
            Values = System.Enum.GetValues(typeof(T)).Cast<T>().ToArray();
        }
    }
}

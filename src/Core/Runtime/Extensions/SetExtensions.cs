using System.Collections.Generic;

namespace RALVALOR.Core.Util
{
    public static class SetExtensions
    {
        /// <summary>
        /// This is mathematically inaccurate since it returns true if they have ANY element in common when in
        /// reality they don't overlap unless ALL elements are the same.
        /// The original reason for this is that calling explicitly `ContainsAny` would result in other code
        /// iterating over the elements instead of using their own method to determine if they overlap (eg bitflags).
        ///
        /// The logic is as follows:
        /// 1. If the sets are the same, return true.
        /// 2. If either set is empty, return false.
        /// 3. Depending on which set is larger, iterate over the other set and return true if any element is contained in the
        /// larger set.
        /// </summary>
        public static bool SmartOverlaps<T>(this ISet<T> self, ISet<T> other)
        {
            if (self == other)
            {
                return true;
            }

            var selfCount = self.Count;
            var otherCount = other.Count;
            if (selfCount == 0 || otherCount == 0)
            {
                return false;
            }

            if (selfCount > otherCount)
            {
                foreach (var e in other)
                {
                    if (self.Contains(e))
                    {
                        return true;
                    }
                }

                return false;
            }
            else
            {
                foreach (var e in self)
                {
                    if (other.Contains(e))
                    {
                        return true;
                    }
                }

                return false;
            }
        }
    }
}

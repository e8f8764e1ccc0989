/*
 * Drives an enumerator to its end synchronously and ignores every value it yields.
 */
using System.Collections;

namespace RALVALOR.Core.Util
{
    public static class EnumeratorExtensions
    {
        public static void IterateAll(this IEnumerator enumerator)
        {
            while (enumerator.MoveNext())
            {
            }
        }
    }
}

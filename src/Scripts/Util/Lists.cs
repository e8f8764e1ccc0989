/*
 * Gives callers one shared empty list per element type.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Util
{
    public static class Lists
    {
        public static List<T> Empty<T>()
        {
            return ListArrayCache<T>.GetValues();
        }
    }

    internal static class ListArrayCache<T>
    {
        /// <summary>
        /// One instance per T, so anything added is seen by every later caller.
        /// </summary>
        private static readonly List<T> Values = new List<T>();

        public static List<T> GetValues()
        {
            return Values;
        }
    }
}

/*
 * Steps an enum value to its neighbour in Enum.GetValues order, wrapping around at both ends.
 */
using System;

namespace RALVALOR.Core.Util
{
    public static class EnumExtensions
    {
        public static T Next<T>(this T src) where T : Enum
        {
            T[] values = (T[])Enum.GetValues(src.GetType());
            int index = Array.IndexOf(values, src) + 1;
            // With values A, B, C: calling Next on C reaches index 3, which equals Length, so it
            // wraps to A.
            return index != values.Length ? values[index] : values[0];
        }
        
        public static T Previous<T>(this T src) where T : Enum
        {
            T[] values = (T[])Enum.GetValues(src.GetType());
            int index = Array.IndexOf(values, src) - 1;
            // Calling Previous on A gives index -1, so it wraps to the last value.
            return index != -1 ? values[index] : values[values.Length - 1];
        }
    }
}

/*
 * Inclusive range test for integers: both minimum and maximum count as within.
 */
namespace RALVALOR.Core.Util
{
    public static class PrimitiveExtensions
    {
        public static bool IsWithin(this int value, int minimum, int maximum)
        {
            return value >= minimum && value <= maximum;
        }
    }
}

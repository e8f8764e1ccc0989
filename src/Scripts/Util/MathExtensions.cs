/*
 * Numeric helpers: linear mapping into and out of a min–max range, a sign function, two easing
 * curves over 0..1, and splitting a count into near-equal integer parts.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RALVALOR.Core.Util
{
    public static class MathExtensions
    {
        public static float Normalize(this float value, float min, float max)
        {
            return (value - min) / (max - min);
        }
        
        public static float Denormalize(this float value, float min, float max)
        {
            // Inverse of Normalize: 0 maps to min and 1 to max; reversed bounds map 0 to the
            // larger value.
            return value * (max - min)  + min;
        }

        public static int Sign(this int value)
        {
            // Zero counts as positive and gives 1.
            return value < 0 ? -1 : 1;
        }

        public static float EaseInOutCubic(float x)
        {
            return x < 0.5 ? 4 * x * x * x : 1 - Mathf.Pow(-2 * x + 2, 3) / 2;
        }

        public static float EaseInOutSine(float x)
        {
            return -(Mathf.Cos(Mathf.PI * x) - 1) / 2;
        }
        
        public static IEnumerable<int> Partition(this int elementsToPartition, int numberOfPartitions )
        {
            var sizeBase = Mathf.FloorToInt((float) elementsToPartition / numberOfPartitions);
            // Counts the parts that stay at the base size; the remainder goes to the last parts.
            // For 10 into 3: base 3, 3 - 10 % 3 = 2, so the result is 3, 3, 4, which sums to 10.
            var indexToMakeCurrentPartitionLarger = numberOfPartitions - elementsToPartition % numberOfPartitions;
            for (var p = 0; p < numberOfPartitions; p++)
            {
                var sizeExtraSmall = p < indexToMakeCurrentPartitionLarger ? 0 : 1;
                yield return sizeBase + sizeExtraSmall;
            }
        }
    }
}

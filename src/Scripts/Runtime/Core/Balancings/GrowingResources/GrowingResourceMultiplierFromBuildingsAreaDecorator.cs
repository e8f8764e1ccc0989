/*
 * Wraps another IGrowingResourceModifiers and adds a building-area factor, supplied by a delegate,
 * to its growth multiplier. NoGrowth passes through unchanged.
 */
using System;

namespace RALVALOR.Core.Balancings.GrowingResources
{
    public class GrowingResourceMultiplierFromBuildingsAreaDecorator : IGrowingResourceModifiers
    {
        private readonly IGrowingResourceModifiers _growingResourceModifiers;
        private readonly Func<float> _growthPMultiplierFromBuildingsArea;

        public GrowingResourceMultiplierFromBuildingsAreaDecorator(
            IGrowingResourceModifiers growingResourceModifiers,
            Func<float> growthPMultiplierFromBuildingsArea
        )
        {
            _growingResourceModifiers = growingResourceModifiers;
            _growthPMultiplierFromBuildingsArea = growthPMultiplierFromBuildingsArea;
        }

        public bool NoGrowth => _growingResourceModifiers.NoGrowth;

        /// <summary>
        /// Combines the two multipliers additively around 1 rather than multiplying them. For
        /// example, inner 1.2 and area 1.5 give 1.2 + 1.5 - 1 = 1.7, not 1.8. The delegate runs on
        /// every read.
        /// </summary>
        public float GrowthPMultiplier => _growingResourceModifiers.GrowthPMultiplier
                                        + _growthPMultiplierFromBuildingsArea.Invoke() - 1;
    }
}

/*
 * Light tuning: base inner and outer radii, a radius multiplier, an inner-increment flag and a
 * burning interval in ticks.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Balancings.Buildings.Lightings
{
    public interface ILightEmittingBalancing
    {
        int InnerRadiusBase { get; }

        int OuterRadiusBase { get; }

        int RadiusMultiplier { get; }

        bool IncrementInnerRadius { get; }

        int BurningIntervalInTicks { get; }

        /// <summary>
        /// Wood costs come as an indexed list rather than as a single amount.
        /// </summary>
        IList<int> CostsInWood { get; }
    }
}

/*
 * Flood barrier balancing adds nothing to the shared building balancing data.
 */
using System;

namespace RALVALOR.Core.Balancings.Buildings.FloodBarrier
{
    [Serializable]
    public class FloodBarrierBalancing : BuildingBalancing
    {
    }
}

/*
 * Gives a movement cost multiplier for each water level.
 */
using RALVALOR.Core.Models.Water;

namespace RALVALOR.Core.Pathfinding
{
    public interface IWaterMovementCosts
    {
        public float GetMovementCostsMultiplier(WaterLevel waterLevel);
    }
}

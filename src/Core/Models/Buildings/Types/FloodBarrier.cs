/*
 * Models a building with no workers or storage that implements IWaterBlockingBuilding. It
 * serializes through FloodBarrierDto, which carries only the base building fields.
 */
using RALVALOR.Core.Environments;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Buildings.Types
{
    public class FloodBarrier : Building, IWaterBlockingBuilding
    {
        public override BuildingType Type => BuildingType.FloodBarrier;

        public FloodBarrierDto ToDto()
        {
            return new FloodBarrierDto(Id,
                Center.ToDto(),
                QuadrantId,
                Active,
                PlacedAtTick);
        }
    }

    [System.Serializable]
    public class FloodBarrierDto : BuildingDto
    {
        /// <summary>
        /// Leaves every field at its default so a serializer can fill them.
        /// </summary>
        public FloodBarrierDto()
        {
        }

        public FloodBarrierDto(int id,
            int[] center,
            QuadrantId quadrantId,
            bool active,
            int placedAtTick) : base(id, center,
            quadrantId, active, placedAtTick)
        {
        }
    }
}

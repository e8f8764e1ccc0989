/*
 * A building that receives its MedicineSplitter through a write-only setter and accepts float
 * amounts of a resource type delivered from farms.
 */
using RALVALOR.Core.Environments;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Buildings
{
    public interface IHasMedicineAccountBuilding : IBuilding, ITickable, IPositionable, IPositionRestriction, IFocusable
    {
        MedicineSplitter MedicineSplitter { set; }
        void DeliverFromFarm(ResourceType type, float amount);
    }
}

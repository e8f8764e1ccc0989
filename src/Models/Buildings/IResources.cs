/*
 * A minimal read-only view that returns the float amount of a ResourceType.
 */
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Buildings
{
    public interface IResources
    {
        float Amount(ResourceType type);
    }
}

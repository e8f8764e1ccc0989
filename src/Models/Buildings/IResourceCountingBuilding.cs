/*
 * A building tied to one ResourceType, with a replaceable ResourceCounter for it.
 */
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Buildings
{
    public interface IResourceCountingBuilding
    {
        ResourceType ResourceType { get; }
        ResourceCounter ResourceCounter { get; set; }
    }
}

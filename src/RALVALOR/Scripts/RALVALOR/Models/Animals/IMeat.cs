/*
 * Meat counts as a harvestable resource and adds no members of its own.
 */
using RALVALOR.Core.Models.Tiles.GrowingResources;

namespace RALVALOR.Core.Models.Animals
{
    public interface IMeat : IHarvestableResources
    {
    }
}

/*
 * An IHarvestableResources subtype that declares no members of its own.
 */
namespace RALVALOR.Core.Models.Tiles.GrowingResources.CopperOre {
    public interface ICopperOre : IHarvestableResources { }
}

/*
 * A separate IHarvestableResources type with no members beyond its base.
 */
namespace RALVALOR.Core.Models.Tiles.GrowingResources.Rocks {
    public interface IRocks : IHarvestableResources { }
}

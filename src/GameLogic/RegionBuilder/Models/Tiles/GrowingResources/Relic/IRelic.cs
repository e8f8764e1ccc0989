/*
 * Extends IHarvestableResources without adding any members, serving as a distinct type.
 */
namespace RALVALOR.Core.Models.Tiles.GrowingResources.Relic {
    public interface IRelic : IHarvestableResources { }
}

/*
 * Gives IGrowingResources over Tree its own interface, declaring nothing more.
 */
namespace RALVALOR.Core.Models.Tiles.GrowingResources.Forest {
    public interface ITrees : IGrowingResources<Tree> { }
}

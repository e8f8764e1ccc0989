/*
 * Gives IGrowingResources over Poppy its own interface, with no added members.
 */
namespace RALVALOR.Core.Models.Tiles.GrowingResources.Poppies {
    public interface IPoppies : IGrowingResources<Poppy> { }
}

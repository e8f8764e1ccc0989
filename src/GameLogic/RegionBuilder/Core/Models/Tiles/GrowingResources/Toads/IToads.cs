/*
 * Gives IGrowingResources over Toad its own interface, declaring nothing more.
 */
namespace RALVALOR.Core.Models.Tiles.GrowingResources.Toads {
    public interface IToads : IGrowingResources<Toad> { }
}

/*
 * Gives IGrowingResources over Mushroom its own interface, with no added members.
 */
namespace RALVALOR.Core.Models.Tiles.GrowingResources.Mushrooms {
    public interface IMushrooms : IGrowingResources<Mushroom> { }
}

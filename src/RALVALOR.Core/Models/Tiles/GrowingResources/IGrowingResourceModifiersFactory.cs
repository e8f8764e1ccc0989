/*
 * Creates growing resource modifiers for a tile type at a position.
 */
using RALVALOR.Core.Balancings.GrowingResources;

namespace RALVALOR.Core.Models.Tiles.GrowingResources
{
    public interface IGrowingResourceModifiersFactory
    {
        IGrowingResourceModifiers CreateFor(TileType tileType, Position position);
    }
}

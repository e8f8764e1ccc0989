/*
 * Immutable pair of sets, built once from a sequence of tiles: the distinct tiles and their
 * distinct positions, for quick membership tests.
 */
using System.Collections.Generic;
using System.Linq;

namespace RALVALOR.Core.Models.Tiles {
    public struct TileCluster {
        public TileCluster(IEnumerable<ITile> tiles) {
            Tiles = tiles.ToHashSet();
            Positions = Tiles.Select(t => t.Position).ToHashSet();
        }

        public ISet<ITile> Tiles { get; }
        public ISet<Position> Positions { get; }
    }
}

/*
 * Groups tiles of one resource type under a quadrant and watches their exploration. IsDiscovered
 * is set from tile status at construction. The discovered stream only filters status changes and
 * never sets the flag itself, so it keeps passing changes until a caller sets it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.Exploration;
using UniRx;

namespace RALVALOR.Core.Models.ResourceClusters
{
    public class ResourceCluster
    {
        public ResourceType Type { get; }
        public ISet<ITile> Tiles { get; }
        public QuadrantId QuadrantId { get; }

        public bool IsDiscovered { get; set; }

        public ResourceCluster(ResourceType type, ISet<ITile> tiles)
        {
            Type = type;
            Tiles = tiles;
            // First() throws on an empty set; the quadrant comes from whichever tile the set
            // enumerates first.
            QuadrantId = Tiles.First().QuadrantId;
            // Any tile that isn't Hidden marks the cluster discovered from the start.
            IsDiscovered = tiles.Any(tile => tile.Exploration.Status != TileExplorationStatus.Hidden);
        }

        public bool HasPosition(Position position)
        {
            // Linear scan using the argument's Equals.
            return Tiles.Select(tile => tile.Position).Any(position.Equals);
        }

        public bool HasTileOfExplorationStatus(TileExplorationStatus explorationStatus)
        {
            return Tiles.Any(tile => tile.Exploration.Status == explorationStatus);
        }

        public IObservable<Unit> OnTileExplorationStatusChangedAsObservable()
        {
            return Observable.Merge(Tiles.Select(tile => tile.Exploration.OnStatusChangedAsObservable())).AsUnitObservable();
        }

        public IObservable<Unit> OnClusterDiscoveredAsObservable()
        {
            // Passes a change only while IsDiscovered is false and some tile is Explored or
            // Hidden.
            return OnTileExplorationStatusChangedAsObservable()
                .Where(_ =>
                    (
                        HasTileOfExplorationStatus(TileExplorationStatus.Explored)
                        ||
                        HasTileOfExplorationStatus(TileExplorationStatus.Hidden)
                    )
                    && !IsDiscovered
                ).AsUnitObservable();
        }
    }
}

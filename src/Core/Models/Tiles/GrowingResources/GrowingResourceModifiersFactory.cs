/*
 * Picks the growth modifiers for a tile from the balancing data. Tile types without an entry get
 * the shared no-op modifiers. Forests wrap their modifier in a decorator whose multiplier depends
 * on lumber camps near the tile's position, and every other tile type uses the balancing modifier
 * as is.
 */
using System;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Balancings.GrowingResources;
using RALVALOR.Core.Models.Area;
using RALVALOR.Core.Models.Buildings;
using Zenject;

namespace RALVALOR.Core.Models.Tiles.GrowingResources
{
    public class GrowingResourceModifiersFactory : IGrowingResourceModifiersFactory
    {
        private readonly Modifiers _modifiers;
        private readonly IBuildingAreaStatsService _buildingAreaStatsService;

        [Inject]
        public GrowingResourceModifiersFactory(Modifiers modifiers, IBuildingAreaStatsService buildingAreaStatsService)
        {
            _modifiers = modifiers;
            _buildingAreaStatsService = buildingAreaStatsService;
        }

        public IGrowingResourceModifiers CreateFor(TileType tileType, Position position)
        {
            if (!_modifiers.GrowingResources.HasFor(tileType))
            {
                return NoModificationsGrowingResourceModifiers.Instance;
            }
            var growingResourceModifier = _modifiers.GrowingResources.GetFor(tileType);
            return tileType switch
            {
                TileType.Forest => new GrowingResourceMultiplierFromBuildingsAreaDecorator(growingResourceModifier, () =>
                {
                    // The lambda captures position and looks up the camp count whenever the
                    // decorator calls it. With no lumber camp the multiplier is 1, and with one or
                    // more it is the configured tree growth multiplier.
                    return _buildingAreaStatsService.Count(BuildingType.LumberCamp, position) == 0
                        ? 1
                        : _modifiers.Buildings.LumberCamp.TreeGrowth.GrowthPMultiplier;
                }),
                _ => growingResourceModifier
            };
        }
    }
}

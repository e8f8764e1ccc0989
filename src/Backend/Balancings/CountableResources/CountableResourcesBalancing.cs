/*
 * Maps a tile type to its countable-resource balancing: Ruin returns the relic settings, and any
 * other type throws ArgumentOutOfRangeException.
 */
using System;
using RALVALOR.Core.Models.Tiles;
using UnityEngine;

namespace RALVALOR.Core.Balancings.CountableResources
{
    [Serializable]
    public class CountableResourcesBalancing
    {
        /// <summary>
        /// Typed as the no-growth balancing, so for relics HasGrowth is always false and
        /// GrowthTicks is 0.
        /// </summary>
        [SerializeField]
        private NoGrowthCountableResourceBalancing relics = new NoGrowthCountableResourceBalancing();

        public ICountableResourceBalancing GetBalancingForTile(TileType tileType)
        {
            switch (tileType)
            {
                case TileType.Ruin:
                    return relics;
                default:
                    throw new ArgumentOutOfRangeException(nameof(tileType), tileType, null);
            }
        }
    }
}

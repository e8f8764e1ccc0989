/*
 * Holds the relic resource modifiers and maps tile types to them: Ruin returns the relic
 * modifiers, and other tile types throw ArgumentOutOfRangeException.
 */
using System;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Tiles;
using UnityEngine;

namespace RALVALOR.Core.Balancings.CountableResources
{
    [Serializable]
    public class CountableResourcesModifiers
    {
        /// <summary>
        /// Built for the Excavation building type as offset-only modifiers, so only the resource
        /// count offset can be read; the growth members throw.
        /// </summary>
        [SerializeField]
        private OffsetOnlyCountableResourceModifiers relics = new OffsetOnlyCountableResourceModifiers(BuildingType.Excavation);
        
        public ICountableResourceModifiers Relics => relics;
        
        public ICountableResourceModifiers GetModifiersForTile(TileType tileType)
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

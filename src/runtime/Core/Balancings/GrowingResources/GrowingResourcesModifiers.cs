/*
 * Holds one GrowingResourceModifiers per growable tile type: forest, mushroom swamp, toad pond and
 * poppy field. Each is constructed with its own modifier category. GetFor maps a TileType to that
 * object and throws for any other type. Callers can check HasFor first, which covers the same four
 * cases and returns false otherwise.
 */
using System;
using RALVALOR.Core.Modifications.Modifiers;
using RALVALOR.Core.Models.Tiles;
using UnityEngine;

namespace RALVALOR.Core.Balancings.GrowingResources
{
    [Serializable]
    public class GrowingResourcesModifiers
    {
        /// <summary>
        /// The category id given here is shared by both the no-growth switch and the multiplier
        /// inside that object.
        /// </summary>
        [SerializeField]
        private GrowingResourceModifiers trees = new GrowingResourceModifiers(ModifierCategoryId.NoTreeGrowth);
        [SerializeField]
        private GrowingResourceModifiers mushrooms = new GrowingResourceModifiers(ModifierCategoryId.MushroomGrowth);
        [SerializeField]
        private GrowingResourceModifiers toads = new GrowingResourceModifiers(ModifierCategoryId.ToadGrowth);
        [SerializeField]
        private GrowingResourceModifiers poppies = new GrowingResourceModifiers(ModifierCategoryId.PoppyGrowth);

        /// <summary>
        /// Returns the stored object, so changes made through it persist for later callers.
        /// </summary>
        public GrowingResourceModifiers GetFor(TileType tileType)
        {
            switch (tileType)
            {
                case TileType.Forest:
                    return trees;
                case TileType.MushroomSwamp:
                    return mushrooms;
                case TileType.ToadPond:
                    return toads;
                case TileType.PoppyField:
                    return poppies;
            }
            // Any tile type not listed above ends here, with a message naming the tile type.
            throw new ArgumentOutOfRangeException(nameof(tileType), tileType, $"Growth on {tileType} tiles can not be modified");
        }

        /// <summary>
        /// Must list exactly the tile types that GetFor handles. A case added to only one of them
        /// makes HasFor return true where GetFor throws, or the reverse.
        /// </summary>
        public bool HasFor(TileType tileType)
        {
            switch (tileType)
            {
                case TileType.Forest:
                    return true;
                case TileType.MushroomSwamp:
                    return true;
                case TileType.ToadPond:
                    return true;
                case TileType.PoppyField:
                    return true;
            }
            return false;
        }
    }
}

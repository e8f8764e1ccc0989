/*
 * Unity-serializable save form of a macro tile, keyed by its center coordinates.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.MacroTiles
{
    [Serializable]
    public class MacroTileDto : IDto<int[]>
    {
        [SerializeField] private int[] center;
        [SerializeField] private MacroTileSize size;
        [SerializeField] private int spriteIndex;

        /// <summary>
        /// Parameterless constructor for the serializer, which fills the private fields directly.
        /// </summary>
        public MacroTileDto()
        {
        }

        public MacroTileDto(int[] center, MacroTileSize size, int spriteIndex)
        {
            this.center = center;
            this.size = size;
            this.spriteIndex = spriteIndex;
        }

        /// <summary>
        /// The center array doubles as the repository key.
        /// </summary>
        public int[] Id => center;
        public MacroTileSize Size => size;
        public int SpriteIndex => spriteIndex;
    }
}

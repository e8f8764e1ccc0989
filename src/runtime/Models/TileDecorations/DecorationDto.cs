/*
 * Serializable snapshot of a decoration, keeping its id, its center as an int array and its type
 * in private serialized fields that are exposed through read-only properties.
 */
using System;
using RALVALOR.Core.Models.Animals;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.TileDecorations {
    [Serializable]
    public class DecorationDto : IDto<int>, IDto {
        [SerializeField] private int id;
        [SerializeField] private int[] center;
        [SerializeField] private DecorationType type;

        public int Id => id;
        public int[] Center => center;
        public DecorationType Type => type;

        public DecorationDto(int id, int[] center, DecorationType type) {
            this.id = id;
            this.center = center;
            this.type = type;
        }

        /// <summary>
        /// Leaves the id at 0, the center null and the type at its default value.
        /// </summary>
        public DecorationDto() {
        }
    }
}

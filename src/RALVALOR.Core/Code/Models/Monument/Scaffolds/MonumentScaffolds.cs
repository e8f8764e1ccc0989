/*
 * Defines a scaffold as an immutable value made of a center, a variation and an orientation. It
 * converts to and from its DTO, turning the position into an int array through Position.ToDto and
 * back through Position.Of.
 */
using RALVALOR.Core.Balancings.Monument;
using RALVALOR.Core.Models.Monument.Districts;
using RALVALOR.Core.Util.Logging;
using UnityEngine;

namespace RALVALOR.Core.Models.Monument.Scaffolds {
    public readonly struct MonumentScaffold {
        public Position Center { get; }
        
        public MonumentScaffoldVariation Variation { get; }
        
        public int Orientation { get; }
        
        public MonumentScaffold(Position center, MonumentScaffoldVariation variation, int orientation) {
            Center = center;
            Variation = variation;
            Orientation = orientation;
        }
        
        public MonumentScaffoldDto ToDto() {
            return new MonumentScaffoldDto(Center.ToDto(), Variation, Orientation);
        }
        
        /// <summary>
        /// Rebuilds a scaffold from the three saved values, giving the same center, variation and
        /// orientation that ToDto wrote.
        /// </summary>
        public static MonumentScaffold FromDto(MonumentScaffoldDto dto) {
            return new MonumentScaffold(Position.Of(dto.Position), dto.Variation, dto.Orientation);
        }
    }
}

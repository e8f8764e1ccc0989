/*
 * Defines the fixed set of construct shapes as grids and serves them by type or filtered by
 * category, height or width. ToShape resolves every listed type whether or not it is enabled,
 * whereas the filtered queries draw only from shapes whose type passes IsEnabled. Each grid lists
 * its rows from top to bottom, with 1 for a solid cell, 0 for an empty one and a single 2 marking
 * the solid base cell in the bottom row.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RALVALOR.Core.Models.Monument.Districts.Constructs
{
    public static class MonumentDistrictConstructShapes
    {
        /// <summary>
        /// Any type not listed throws ArgumentOutOfRangeException.
        /// </summary>
        public static MonumentDistrictConstructShape ToShape(MonumentDistrictConstructShapeType type) =>
            type switch
            {
                MonumentDistrictConstructShapeType.OneByOne => OneByOne,
                MonumentDistrictConstructShapeType.OneByTwo => OneByTwo,
                MonumentDistrictConstructShapeType.OneByThree => OneByThree,
                MonumentDistrictConstructShapeType.OneByFive => OneByFive,
                MonumentDistrictConstructShapeType.OneBySeven => OneBySeven,
                MonumentDistrictConstructShapeType.TwoByOne => TwoByOne,
                MonumentDistrictConstructShapeType.L => L,
                MonumentDistrictConstructShapeType.J => J,
                MonumentDistrictConstructShapeType.SmallL => SmallL,
                MonumentDistrictConstructShapeType.SmallT => SmallT,
                MonumentDistrictConstructShapeType.SmallJ => SmallJ,
                _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
            };
        
        /// <summary>
        /// With the current flags, Small yields OneByOne and OneByTwo, Medium yields OneByThree,
        /// SmallL and SmallJ, and Large yields OneByFive, L and J.
        /// </summary>
        public static IEnumerable<MonumentDistrictConstructShape> GetAllShapesFromCategory(MonumentDistrictConstructShapeCategory shapeCategory) =>
            GetAllEnabledShapes().Where(shape => shape.Category == shapeCategory);
        
        /// <summary>
        /// Height counts grid rows, so maxHeight 2 returns OneByOne, OneByTwo, SmallL and SmallJ.
        /// </summary>
        public static IEnumerable<MonumentDistrictConstructShape> GetAllShapeWithMaxHeight(int maxHeight) =>
            GetAllEnabledShapes().Where(shape => shape.Height <= maxHeight);
        
        /// <summary>
        /// Width counts grid columns, so maxWidth 1 returns the enabled single-column shapes
        /// OneByOne, OneByTwo, OneByThree and OneByFive.
        /// </summary>
        public static IEnumerable<MonumentDistrictConstructShape> GetAllShapesWithMaxWidth(int maxWidth) =>
            GetAllEnabledShapes().Where(shape => shape.Width <= maxWidth);

        /// <summary>
        /// Filters AllShapes, so a shape missing from that list is never offered even when its type
        /// is enabled.
        /// </summary>
        private static IEnumerable<MonumentDistrictConstructShape> GetAllEnabledShapes() => AllShapes.Where(shape => shape.Type.IsEnabled());
        
        /// <summary>
        /// A single base cell, so the base position is grid 0,0.
        /// </summary>
        private static readonly MonumentDistrictConstructShape OneByOne = new (
            MonumentDistrictConstructShapeType.OneByOne,
            MonumentDistrictConstructShapeCategory.Small,
            new [,]
            {
                { 2 }
            }
        );
        
        private static readonly MonumentDistrictConstructShape OneByTwo = new (
            MonumentDistrictConstructShapeType.OneByTwo,
            MonumentDistrictConstructShapeCategory.Small,
            new [,]
            {
                { 1 },
                { 2 }
            }
        );
        
        private static readonly MonumentDistrictConstructShape OneByThree = new (
            MonumentDistrictConstructShapeType.OneByThree,
            MonumentDistrictConstructShapeCategory.Medium,
            new [,]
            {
                { 1 },
                { 1 },
                { 2 }
            }
        );
        
        private static readonly MonumentDistrictConstructShape OneByFive = new (
            MonumentDistrictConstructShapeType.OneByFive,
            MonumentDistrictConstructShapeCategory.Large,
            new [,]
            {
                { 1 },
                { 1 },
                { 1 },
                { 1 },
                { 2 },
            }
        );
        
        /// <summary>
        /// Disabled by IsEnabled, so it is reachable only through ToShape.
        /// </summary>
        private static readonly MonumentDistrictConstructShape OneBySeven = new (
            MonumentDistrictConstructShapeType.OneBySeven,
            MonumentDistrictConstructShapeCategory.Large,
            new [,]
            {
                { 1 },
                { 1 },
                { 1 },
                { 1 },
                { 1 },
                { 1 },
                { 2 }
            }
        );
        
        /// <summary>
        /// Base on the left with one solid cell to its right, toward higher Q.
        /// </summary>
        private static readonly MonumentDistrictConstructShape TwoByOne = new (
            MonumentDistrictConstructShapeType.TwoByOne,
            MonumentDistrictConstructShapeCategory.Small,
            new [,]
            {
                { 2, 1 }
            }
        );
        
        /// <summary>
        /// Base at grid 0,0 with a column of two cells above it and one cell to its right.
        /// </summary>
        private static readonly MonumentDistrictConstructShape L = new (
            MonumentDistrictConstructShapeType.L,
            MonumentDistrictConstructShapeCategory.Large,
            new [,]
            {
                { 1, 0 },
                { 1, 0 },
                { 2, 1 }
            }
        );
        
        /// <summary>
        /// Mirror of L: base at grid 1,0 with a column of two cells above it and one cell to its
        /// left, so that cell sits at Q minus one from the world position.
        /// </summary>
        private static readonly MonumentDistrictConstructShape J = new (
            MonumentDistrictConstructShapeType.J,
            MonumentDistrictConstructShapeCategory.Large,
            new [,]
            {
                { 0, 1 },
                { 0, 1 },
                { 1, 2 }
            }
        );
        
        private static readonly MonumentDistrictConstructShape SmallL = new (
            MonumentDistrictConstructShapeType.SmallL,
            MonumentDistrictConstructShapeCategory.Medium,
            new [,]
            {
                { 1, 0 },
                { 2, 1 }
            }
        );
        
        /// <summary>
        /// Base in the middle of the bottom row at grid 1,0, with a cell on each side and one
        /// above.
        /// </summary>
        private static readonly MonumentDistrictConstructShape SmallT = new (
            MonumentDistrictConstructShapeType.SmallT,
            MonumentDistrictConstructShapeCategory.Medium,
            new [,]
            {
                { 0, 1, 0 },
                { 1, 2, 1 }
            }
        );
        
        private static readonly MonumentDistrictConstructShape SmallJ = new (
            MonumentDistrictConstructShapeType.SmallJ,
            MonumentDistrictConstructShapeCategory.Medium,
            new [,]
            {
                { 0, 1 },
                { 1, 2 }
            }
        );
        
        /// <summary>
        /// Must stay after every shape field: static readonly fields are initialized in textual
        /// order, so moving this list above the shapes would fill it with nulls.
        /// </summary>
        private static readonly IList<MonumentDistrictConstructShape> AllShapes = new List<MonumentDistrictConstructShape>
        {
            OneByOne,
            OneByTwo,
            OneByThree,
            OneByFive,
            OneBySeven,
            TwoByOne,
            L,
            J,
            SmallL,
            SmallT,
            SmallJ
        };
    }
}

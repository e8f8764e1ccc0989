/*
 * Provides helpers on QuadrantId for telling outposts from Center, for listing the neighbours on
 * the outer ring and for building localization keys. The six non-Center ids form a ring, and each
 * of them has exactly two neighbours on it.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.Quadrants
{
    public static class QuadrantIdExtensions
    {
        /// <summary>
        /// Every listed id except Center is an outpost quadrant; any other enum value throws.
        /// </summary>
        public static bool IsOutpostQuadrant(this QuadrantId quadrantId)
        {
            return quadrantId switch
            {
                QuadrantId.Center => false,
                QuadrantId.NorthEast => true,
                QuadrantId.SouthEast => true,
                QuadrantId.South => true,
                QuadrantId.SouthWest => true,
                QuadrantId.NorthWest => true,
                QuadrantId.North => true,
                _ => throw new ArgumentOutOfRangeException(nameof(quadrantId), quadrantId, null)
            };
        }

        /// <summary>
        /// Each outer quadrant yields its two ring neighbours, for example North yields NorthEast
        /// and NorthWest. The goto then reaches Center's yield break, which ends the sequence.
        /// Center yields nothing. Because this is an iterator, an unknown value throws only when
        /// the result is enumerated, not when the method is called.
        /// </summary>
        public static IEnumerable<QuadrantId> GetAdjacentOutpostQuadrants(this QuadrantId quadrantId)
        {
            switch (quadrantId)
            {
                case QuadrantId.North:
                    yield return QuadrantId.NorthEast;
                    yield return QuadrantId.NorthWest;
                    goto case QuadrantId.Center;
                case QuadrantId.NorthEast:
                    yield return QuadrantId.North;
                    yield return QuadrantId.SouthEast;
                    goto case QuadrantId.Center;
                case QuadrantId.SouthEast:
                    yield return QuadrantId.NorthEast;
                    yield return QuadrantId.South;
                    goto case QuadrantId.Center;
                case QuadrantId.South:
                    yield return QuadrantId.SouthEast;
                    yield return QuadrantId.SouthWest;
                    goto case QuadrantId.Center;
                case QuadrantId.SouthWest:
                    yield return QuadrantId.South;
                    yield return QuadrantId.NorthWest;
                    goto case QuadrantId.Center;
                case QuadrantId.NorthWest:
                    yield return QuadrantId.SouthWest;
                    yield return QuadrantId.North;
                    goto case QuadrantId.Center;
                case QuadrantId.Center:
                    yield break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(quadrantId), quadrantId, null);
            }
        }

        /// <summary>
        /// The key path is built from the enum name; North becomes "types.North.name".
        /// </summary>
        public static LocaKey ToNameLocaKey(this QuadrantId quadrantId) =>
            new(TableReferenceId.Quadrants, $"types.{quadrantId}.name");

        public static LocaKey ToUnlockLocaKey(this QuadrantId quadrantId) =>
            new(TableReferenceId.Quadrants, $"types.{quadrantId}.unlock");
    }
}

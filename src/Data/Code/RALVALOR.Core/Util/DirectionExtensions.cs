/*
 * Helpers for a six-direction hexagonal grid: whether a direction faces left, turning to the
 * opposite or a neighbouring direction, finding the direction from one position to an adjacent
 * one, and picking the two hex corners that bound the edge in a given direction. The arithmetic
 * helpers treat the Direction values as integers from 0 to 5.
 */
namespace RALVALOR.Core
{
    using System;
    using UnityEngine;
    using Util;
    
    public static class DirectionExtensions
    {
        public static bool FlipX(this Direction direction)
        {
            return direction == Direction.Left
                   || direction == Direction.DownLeft
                   || direction == Direction.UpLeft;
        }

        /// <summary>
        /// Adds three and takes the result modulo six, which is half a turn around the hexagon. For
        /// example, value 1 becomes 4, and value 4 becomes (4 + 3) % 6 = 1.
        /// </summary>
        public static Direction Opposite(this Direction direction)
        {
            return (Direction) ((((int) direction + 3) % 6));
        }

        /// <summary>
        /// Steps one value back. A value of 0, or anything below it, wraps to UpLeft instead of
        /// going negative.
        /// </summary>
        public static Direction Previous(this Direction direction)
        {
            return (int) direction <= 0
                       ? Direction.UpLeft
                       : (Direction) ((int) direction - 1);
        }

        /// <summary>
        /// Steps one value forward. A value of 5, or anything above it, wraps to UpRight.
        /// </summary>
        public static Direction Next(this Direction direction)
        {
            return (int) direction >= 5
                       ? Direction.UpRight
                       : (Direction) ((int) direction + 1);
        }

        /// <summary>
        /// Compares to against each of from's six neighbours in turn using Equals. If none matches,
        /// which includes the case where from equals to, it throws ArgumentException.
        /// </summary>
        public static Direction DirectionTo(this Position from, Position to)
        {
            if (Equals(from.UpRight, to))
            {
                return Direction.UpRight;
            }

            if (Equals(from.Right, to))
            {
                return Direction.Right;
            }

            if (Equals(from.DownRight, to))
            {
                return Direction.DownRight;
            }

            if (Equals(from.UpLeft, to))
            {
                return Direction.UpLeft;
            }

            if (Equals(from.Left, to))
            {
                return Direction.Left;
            }

            if (Equals(from.DownLeft, to))
            {
                return Direction.DownLeft;
            }

            throw new ArgumentException($"Positions {from} and {to} must be adjacent");
        }

        /// <summary>
        /// Together with GetNextCorner, this gives the two ends of the edge facing a direction. For
        /// Right, that edge runs from Corners.UpRight to Corners.DownRight. Each direction's next
        /// corner is the following direction's previous corner, so the six edges chain around the
        /// hexagon.
        /// </summary>
        public static Vector3 GetPreviousCorner(this Direction direction)
        {
            switch (direction)
            {
                case Direction.Right:
                    return PositionConstants.Corners.UpRight;
                case Direction.DownRight:
                    return PositionConstants.Corners.DownRight;
                case Direction.DownLeft:
                    return PositionConstants.Corners.Down;
                case Direction.Left:
                    return PositionConstants.Corners.DownLeft;
                case Direction.UpLeft:
                    return PositionConstants.Corners.UpLeft;
                case Direction.UpRight:
                    return PositionConstants.Corners.Up;
                default:
                    throw new ArgumentOutOfRangeException(nameof(direction), direction, null);
            }
        }

        public static Vector3 GetNextCorner(this Direction direction)
        {
            switch (direction)
            {
                case Direction.Right:
                    return PositionConstants.Corners.DownRight;
                case Direction.DownRight:
                    return PositionConstants.Corners.Down;
                case Direction.DownLeft:
                    return PositionConstants.Corners.DownLeft;
                case Direction.Left:
                    return PositionConstants.Corners.UpLeft;
                case Direction.UpLeft:
                    return PositionConstants.Corners.Up;
                case Direction.UpRight:
                    return PositionConstants.Corners.UpRight;
                default:
                    throw new ArgumentOutOfRangeException(nameof(direction), direction, null);
            }
        }
    }
}

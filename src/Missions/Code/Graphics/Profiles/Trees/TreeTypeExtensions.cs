/*
 * Decides whether a tree type shows an interaction visual effect: Normal does and Dead does not,
 * while any other value, such as a cast integer, throws.
 */
using System;

namespace RALVALOR.Core.Models.Graphics.Profiles.Trees
{
    public static class TreeTypeExtensions
    {
        public static bool ShowInteractionVisualEffect(this TreeType type)
        {
            switch (type)
            {
                case TreeType.Normal:
                    return true;
                case TreeType.Dead:
                    return false;
                // Any new TreeType member needs a case here, or calls with it will throw.
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
    }
}

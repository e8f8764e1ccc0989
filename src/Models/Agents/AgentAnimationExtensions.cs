/*
 * Maps agent animation enum values to Unity Animator hashes and tells which values are walking
 * animations. The hashes are computed once, on first use, and then served from a cached
 * dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RALVALOR.Core.Models.Agents
{
    public static class AgentAnimationExtensions
    {
        private static IDictionary<AgentAnimation, int> _animatorHashCache;

        /// <summary>
        /// The first call hashes the name text of every enum value with Animator.StringToHash, so
        /// Animator states or parameters must be named exactly like the enum members. A value
        /// missing from the cache makes the dictionary indexer throw KeyNotFoundException.
        /// </summary>
        public static int ToAnimatorHash(this AgentAnimation animation)
        {
            _animatorHashCache ??= Util.Enums.GetValues<AgentAnimation>()
                .ToDictionary(value => value, value => Animator.StringToHash($"{value}"));
            return _animatorHashCache[animation];
        }

        /// <summary>
        /// Only the five walk variants listed return true; every other value falls through to
        /// false.
        /// </summary>
        public static bool IsWalkAnimation(this AgentAnimation animation)
        {
            return animation switch
            {
                AgentAnimation.Walk => true,
                AgentAnimation.WalkWithSmallShoulderEquipment => true,
                AgentAnimation.WalkWithLargeShoulderEquipment => true,
                AgentAnimation.WalkWithFrontEquipment => true,
                AgentAnimation.WalkWithLongRightHandEquipment => true,
                _ => false
            };
        }
    }
}

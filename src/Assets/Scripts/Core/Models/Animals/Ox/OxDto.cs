/*
 * Keeps an ox's optional current animation in serializable form as a presence flag plus a plain
 * value, and rebuilds an Ox from it.
 */
using System;
using RALVALOR.Core.Models.Animals;
using UnityEngine;

namespace RALVALOR.Core.Models.Animals
{
    [Serializable]
    public class OxDto
    {
        [SerializeField] private bool hasCurrentAnimation;
        [SerializeField] private OxAnimation currentAnimation;

        public OxDto(
            OxAnimation? currentAnimation)
        {
            hasCurrentAnimation = currentAnimation.HasValue;
            this.currentAnimation = currentAnimation ?? default(OxAnimation);
        }

        /// <summary>
        /// A false flag yields null, so the default value stored for an absent animation is never
        /// returned.
        /// </summary>
        public OxAnimation? CurrentAnimation => hasCurrentAnimation ? currentAnimation : default(OxAnimation?);

        public Ox ToModel()
        {
            return new Ox(CurrentAnimation);
        }
    }
}

/*
 * Serializable snapshot of an ox's optional current animation, stored as a has-flag plus value
 * because the serialized field cannot hold null; the getter turns a false flag back into null.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Animals
{
    [Serializable]
    public class OxDto
    {
        [SerializeField] private bool hasCurrentAnimation;
        [SerializeField] private OxAnimation currentAnimation;
        
        public OxDto(OxAnimation? currentAnimation)
        {
            hasCurrentAnimation = currentAnimation != null;
            this.currentAnimation = currentAnimation ?? default;
        }

        public OxAnimation? CurrentAnimation => hasCurrentAnimation ? currentAnimation : null;
    }
}

/*
 * Tracks an ox's current animation, raising OnAnimation on each change and saving the optional
 * current animation through OxDto.
 */
using RALVALOR.Core.Audio.Fabric;

namespace RALVALOR.Core.Models.Animals
{
    public class Ox : IAnimationPerformer<OxAnimation>
    {
        public event AnimationPerformedHandler<OxAnimation>? OnAnimation;

        public Ox(OxAnimation? currentAnimation)
        {
            CurrentAnimation = currentAnimation;
        }

        /// <summary>
        /// A new ox starts with no current animation.
        /// </summary>
        public Ox() : this(null) {}
        
        public void PerformAnimation(OxAnimation animation)
        {
            CurrentAnimation = animation;
            OnAnimation?.Invoke(animation);
        }

        public OxAnimation? CurrentAnimation { get; private set; }


        public OxDto ToDto()
        {
            return new OxDto(CurrentAnimation);
        }
    }
}

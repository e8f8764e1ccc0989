/*
 * Performs animations of value type T and exposes the current one as a nullable T.
 */
namespace RALVALOR.Core.Models
{
    public interface IAnimationPerformer<T> where T: struct
    {
        event AnimationPerformedHandler<T> OnAnimation;
        void PerformAnimation(T animation);
        T? CurrentAnimation { get; }
    }
}

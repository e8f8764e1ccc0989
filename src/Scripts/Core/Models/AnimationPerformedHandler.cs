/*
 * Receives a performed animation; because it is contravariant, a handler for a base type also
 * fits.
 */
namespace RALVALOR.Core.Models
{
    public delegate void AnimationPerformedHandler<in T>(T animation);
}

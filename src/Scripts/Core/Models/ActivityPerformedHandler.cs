/*
 * Receives a performed activity; because it is contravariant, a handler for a base type also fits.
 */
namespace RALVALOR.Core.Models
{
    public delegate void ActivityPerformedHandler<in T>(T activity);
}

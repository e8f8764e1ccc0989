/*
 * Gives callers read-only access to a single stability object for the tribe.
 */
namespace RALVALOR.Core.Models.Tribe.Stability
{
    public interface IStabilityService
    {
        IStability Stability { get; }
    }
}

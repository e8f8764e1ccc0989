/*
 * Single-record repository for StabilityDto that declares no further members.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Tribe.Stability
{
    public interface IStabilityRepository : ISingleRepository<StabilityDto>
    {
    }
}

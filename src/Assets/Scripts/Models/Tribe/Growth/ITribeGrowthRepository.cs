/*
 * Single-record repository for TribeGrowthDto with no members of its own.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Tribe.Growth
{
    public interface ITribeGrowthRepository : ISingleRepository<TribeGrowthDto>
    {
    }
}

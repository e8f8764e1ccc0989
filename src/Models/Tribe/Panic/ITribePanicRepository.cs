/*
 * Single-record repository for TribePanicDto with no members of its own.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Tribe.Panic
{
    public interface ITribePanicRepository : ISingleRepository<TribePanicDto>
    {
    }
}

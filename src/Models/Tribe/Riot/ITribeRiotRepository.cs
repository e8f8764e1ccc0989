/*
 * Single-record repository of TribeRiotDto, adding nothing to ISingleRepository.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Tribe.Riot
{
    public interface ITribeRiotRepository : ISingleRepository<TribeRiotDto>
    {
    }
}

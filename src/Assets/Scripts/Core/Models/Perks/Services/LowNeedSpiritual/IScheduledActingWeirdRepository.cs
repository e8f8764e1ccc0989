/*
 * Int-keyed repository of ScheduledActingWeirdDto records, with no members beyond
 * IIntKeyRepository.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Perks.Services.LowNeedSpiritual
{
    public interface IScheduledActingWeirdRepository : IIntKeyRepository<ScheduledActingWeirdDto>
    {
    }
}

/*
 * Repository of EventChainContextDto keyed by EventChainId, adding no members.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Messages.Events.Chains
{
    public interface IEventChainContextRepository : IRepository<EventChainId, EventChainContextDto>
    {
    }
}

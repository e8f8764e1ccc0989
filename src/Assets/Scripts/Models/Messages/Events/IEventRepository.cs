/*
 * Repository of EventDto records keyed by EventId, adding nothing to IRepository.
 */
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Messages.Events
{
	public interface IEventRepository : IRepository<EventId, EventDto>
	{
	}
}

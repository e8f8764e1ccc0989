/*
 * Moves event DTOs between save data and the repository: Read stores every entry of data.events,
 * and Write replaces that list with all stored DTOs.
 */
using System.Linq;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Messages.Events
{
	public class EventRepository : Repository<EventId, EventDto>, IEventRepository
	{
		public override void Read(GameData data)
		{
			SaveAll(data.events);
		}

		public override void Write(GameData data)
		{
			data.events = FindAll().ToList();
		}
	}
}

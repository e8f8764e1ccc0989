/*
 * Read loads the saved contexts into the repository, and Write replaces the saved list with a new
 * list of every held DTO.
 */
using System.Linq;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Messages.Events.Chains
{
    public class EventChainContextRepository : Repository<EventChainId, EventChainContextDto>, IEventChainContextRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.eventChainContexts);
        }

        public override void Write(GameData data)
        {
            data.eventChainContexts = FindAll().ToList();
        }
    }
}

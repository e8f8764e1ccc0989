/*
 * Holds what an event chain carries between its events: a quadrant, one agent and a list of
 * agents. It converts to and from a DTO that stores agents as ids.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models.Messages.Events.Chains
{
    public class EventChainContext : IEventChainContext
    {
        public EventChainId Id { get; set; }
        public QuadrantId Quadrant { get; set; }
        public Agent Agent { get; set; }
        public IList<Agent> Agents { get; set; }

        public EventChainContextDto ToDto()
        {
            return new EventChainContextDto(
                Id,
                Quadrant,
                Agent?.Id ?? -1,
                Agents?.Select(agent => agent.Id).ToList() ?? new List<int>());
        }

        public static IEventChainContext FromDto(
            EventChainContextDto dto,
            System.Func<int, Util.Optional<Agent>> findAgentFunc)
        {
            return new EventChainContext
            {
                Id = dto.Id,
                Quadrant = dto.Quadrant,
                Agent = findAgentFunc(dto.Agent).OrElse(null),
                Agents = dto.Agents
                    .Select(findAgentFunc)
                    .Where(agent => agent.IsPresent)
                    .Select(agent => agent.Value)
                    .ToList()
            };
        }
    }
}

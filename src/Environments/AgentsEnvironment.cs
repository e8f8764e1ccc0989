/*
 * Collects agents around a subject by asking the agent service about every position that the
 * subject's current position yields for a radius, and also looks up the agents at one given
 * position. Both methods read through the same injected service, and only the radius query drops
 * the subject.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Environments
{
    public class AgentsEnvironment
    {
        private readonly IAgentService _agentService;
        private readonly ISubject _subject;

        public AgentsEnvironment(IAgentService agentService, ISubject subject)
        {
            _agentService = agentService;
            _subject = subject;
        }

        public IEnumerable<Agent> GetAgentsWithinRadius(int radius)
        {
            var agents = new List<Agent>();

            foreach (var pos in _subject.CurrentPosition.WithinDistance(radius))
            {
                // Agents are compared by Id, so the subject is left out even when it stands on a
                // scanned position.
                _agentService.FindAllByPosition(pos)
                    .Where(agent => agent.Id != _subject.Id)
                    .ForEach(agents.Add);
            }

            return agents;
        }

        public IEnumerable<Agent> GetAllAgentsAtPosition(Position position)
        {
           // Unlike the radius query, this includes the subject if it stands here.
           return _agentService.FindAllByPosition(position);
        }
    }
}

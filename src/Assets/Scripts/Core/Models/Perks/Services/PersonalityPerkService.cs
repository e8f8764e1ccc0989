/*
 * Adds each personality perk whose definition matches an agent's basic traits, restricted to that
 * agent; perks are only added here, never removed when traits stop matching.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Perks.Services
{
    public class PersonalityPerkService : IAgentPerkUpdateHandler
    {
        private readonly IPerkService _perkService;
        private readonly IList<IPersonalityPerkDefinition> _personalityPerkDefinitions;

        public PersonalityPerkService(IPerkService perkService)
        {
            _perkService = perkService;
            _personalityPerkDefinitions = _perkService.PersonalityPerkDefinitions;
        }

        public void Update(Agent agent)
        {
            for (var i = 0; i < _personalityPerkDefinitions.Count; i++)
            {
                IPersonalityPerkDefinition definition = _personalityPerkDefinitions[i];
                // The AgentHasPerk check keeps a matching agent from getting another copy on every
                // Update.
                if (definition.Matches(agent.BasicTraits) && !_perkService.AgentHasPerk(agent.Id, definition.Type))
                {
                    _perkService.Add(definition.Type, agent.Id);
                }
            }
        }
    }
}

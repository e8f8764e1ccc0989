/*
 * On each tick, visits agents through the agent service and updates each agent's personality
 * perks, then its low-need perks.
 */
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Perks.Services
{
    public class AgentPerkService : IAgentPerkService
    {
        private readonly IAgentService _agentService;
        private readonly PersonalityPerkService _personalityPerkService;
        private readonly LowNeedPerkService _lowNeedPerkService;

        public AgentPerkService(IAgentService agentService, PersonalityPerkService personalityPerkService, LowNeedPerkService lowNeedPerkService)
        {
            _agentService = agentService;
            _personalityPerkService = personalityPerkService;
            _lowNeedPerkService = lowNeedPerkService;
        }

        public void Tick(Tick tick)
        {
            _agentService.ForEach(agent =>
            {
                // For each agent, the personality update runs before the low-need update.
                _personalityPerkService.Update(agent);
                _lowNeedPerkService.Update(agent);
            }, false);
        }
    }
}

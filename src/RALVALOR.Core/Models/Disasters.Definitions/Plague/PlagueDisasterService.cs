/*
 * Applies plague stages by giving the Sick perk to a random share of the agents who do not have it
 * yet. When the disaster ends, it removes every Sick perk.
 */
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Disasters.Definitions.Plague.Stages;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Util.Randomness;
using RALVALOR.Core.Util.Logging;
using UnityEngine;
using Zenject;
using Logger = RALVALOR.Core.Util.Logging.Logger;

namespace RALVALOR.Core.Models.Disasters.Definitions.Plague
{
    public class PlagueDisasterService : IPlagueDisasterService
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(PlagueDisasterService));
        private readonly IPerkService _perkService;
        
        private readonly IAgentService _agentService;
        
        [Inject]
        public PlagueDisasterService(IPerkService perkService, IAgentService agentService)
        {
            _perkService = perkService;
            _agentService = agentService;
        }

        public void Handle(InfectTribeDisasterStageDefinition stage)
        {
            // Counted from all alive agents, sick or not, and rounded up. For example, 25 agents
            // at ratio 0.1 give 2.5, which becomes 3, so any positive ratio with at least one
            // agent asks for at least one infection.
            var infection = Mathf.CeilToInt(_agentService.AliveAgents.Count * stage.RatioToInfect);
            // Draws only from agents without the Sick perk, so agents who are already sick are not
            // picked again.
            var agents = _agentService.AliveAgents.Where(agent => !_perkService.AgentHasPerk(agent.Id, PerkType.Sick))
                .TakeRandom(infection)
                .Select(agent => agent.Id)
                .ToArray();
            Logger.LogDebug($"{agents.Length} agents get sick in stage {stage.Stage}");
            _perkService.Add(PerkType.Sick, agents);
        }

        public void OnDisasterEnd()
        {
            Logger.LogDebug("Removing all sick perks");
            _perkService.RemoveAll(PerkType.Sick);
        }
    }
}

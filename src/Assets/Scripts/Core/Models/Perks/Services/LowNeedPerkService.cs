/*
 * Keeps each agent's low-need perks in line with its needs. Definitions are grouped by need once,
 * at construction. Update then picks one definition per need and removes its perk when the
 * definition calls for removal. Otherwise it adds the perk when the definition calls for it and
 * its probability check passes. The insane spiritual variant is not stored as a perk: it strips
 * every low-need perk and marks the agent insane. Agents holding the monument sacrifice perk, or
 * already insane, are skipped.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.Randomness;
using Zenject;

namespace RALVALOR.Core.Models.Perks.Services
{
    public class LowNeedPerkService : IAgentPerkUpdateHandler
    {
        private readonly IPerkService _perkService;
        private readonly Modifiers _modifiers;
        private readonly IAgentService _agentService;
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(LowNeedPerkService));

        /// <summary>
        /// Needs without any definition get no key, so Update never visits them; GroupBy builds no
        /// empty groups, so every list has at least one entry.
        /// </summary>
        private readonly IDictionary<NeedType, List<ILowNeedPerkDefinition>> _perkDefinitionsByNeed;

        [Inject]
        public LowNeedPerkService(IPerkService perkService, Modifiers modifiers, IAgentService agentService)
        {
            _perkService = perkService;
            _modifiers = modifiers;
            _agentService = agentService;
            _perkDefinitionsByNeed = _perkService.LowNeedPerkDefinitions
                .GroupBy(def => def.NeedType)
                .ToDictionary(group => group.Key, group => group.ToList());
        }

        public void Update(Agent agent)
        {
            if (!ShouldCheckAgent(agent))
            {
                return;
            }

            foreach (NeedType needType in _perkDefinitionsByNeed.Keys)
            {
                HandleNeed(agent, needType);
            }
        }

        public void ConvertAgentsWithWeirdPerkToInsanePerk()
        {
            var perkType = PerkType.LowSpiritualWeird;
            // Copied to a list before the loop removes perks from these agents; its Count also
            // feeds the summary log.
            var agentIds = _perkService.FindAllAgentsWithPerk(perkType).ToList();
            foreach (var agentId in agentIds)
            {
                // The perk is removed before the presence check, so an agent missing from the
                // agent service still loses it and is only logged and skipped.
                _perkService.RemoveFromAgent(agentId, PerkType.LowSpiritualWeird);
                if (!_agentService.FindById(agentId).IsPresent)
                {
                    Logger.LogWarning($"{agentId} was found to have perk {perkType}, but could not be found in the agent service.");
                    continue;
                }
                MakeAgentInsane(_agentService.FindById(agentId).Value);
            }
            Logger.LogInfo($"Replaced {agentIds.Count} agents with {perkType} perk with {PerkType.LowSpiritualInsane} perk.");
        }

        private void HandleNeed(Agent agent, NeedType needType)
        {
            var definition = GetDefinitionForNeed(needType);
            if (definition == null)
            {
                return;
            }

            bool hasPerk = _perkService.AgentHasPerk(agent.Id, definition.Type);
            var needs = agent.Needs;

            // Removal is checked first and returns, so one call never removes and re-adds the same
            // perk; if both checks hold, the perk goes now and can only come back on a later
            // Update.
            if (definition.ShouldRemove(needs) && hasPerk)
            {
                RemovePerkFromAgent(agent, needType, definition);
                return;
            }

            if (definition.ShouldApply(needs) && !hasPerk)
            {
                ApplyPerkToAgent(agent, needType, definition);
            }
        }

        private ILowNeedPerkDefinition GetDefinitionForNeed(NeedType needType)
        {
            var definitions = _perkDefinitionsByNeed[needType];

            if (needType == NeedType.Spiritual)
            {
                PerkType perkToApply = _modifiers.Agent.Needs.ApplyInsanePerk ? 
                    PerkType.LowSpiritualInsane : 
                    PerkType.LowSpiritualWeird;
                
                // Returns null if the spiritual list lacks the chosen type, and HandleNeed then
                // skips the need; for any other need only the group's first definition is ever
                // used.
                return definitions.FirstOrDefault(def => def.Type == perkToApply);
            }
            
            return definitions.FirstOrDefault();
        }

        private void ApplyPerkToAgent(Agent agent, NeedType needType, ILowNeedPerkDefinition definition)
        {
            // If the check fails, nothing is applied or logged; a later Update with the same needs
            // tries again, since the agent still lacks the perk.
            if (!definition.ApplicationProbability.Evaluate())
            {
                return;
            }
            
            if (definition.Type == PerkType.LowSpiritualInsane)
            {
                MakeAgentInsane(agent);
            }
            else
            {
                // Passing the agent id as the perk's agent restriction is what registers the perk
                // for AgentHasPerk.
                _perkService.Add(definition.Type, agent.Id);
            }

            LogPerkApplication(agent, needType, "Applied");
        }

        private void RemovePerkFromAgent(Agent agent, NeedType needType, ILowNeedPerkDefinition definition)
        {
            _perkService.RemoveFromAgent(agent.Id, definition.Type);
            LogPerkApplication(agent, needType, "Removed");
        }

        private void MakeAgentInsane(Agent agent)
        {
            // Every need type is cleared, not only the spiritual one, so an insane agent keeps
            // none of the perks ToLowNeedPerk maps to.
            Enums.GetValues<NeedType>().ForEach(needType =>
            {
                PerkType perkType = needType.ToLowNeedPerk();
                if (_perkService.AgentHasPerk(agent.Id, perkType))
                {
                    _perkService.RemoveFromAgent(agent.Id, perkType);
                }
            });
            agent.Insanity.MakeInsane();
        }

        private static void LogPerkApplication(Agent agent, NeedType needType, string action)
        {
            Logger.LogInfo($"{action} low {needType} perk to/from agent {agent.Id}");
        }

        private bool ShouldCheckAgent(Agent agent)
        {
            if (_perkService.AgentHasPerk(agent.Id, PerkType.MonumentSacrifice))
            {
                return false;
            }

            // Skipping insane agents keeps Update from re-adding the perks MakeAgentInsane
            // cleared.
            if (agent.Insanity.IsInsane)
            {
                return false;
            }

            return true;
        }
    }
}

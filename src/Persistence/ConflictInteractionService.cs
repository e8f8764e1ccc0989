/*
 * Grants the Arguing perk when two agents interact while their factions are on opposite sides of
 * an ongoing inner conflict. Initialize subscribes to two streams: agent interactions, and
 * conflict status changes, which keep a local set of ongoing conflicts in step with the conflict
 * service. On each interaction, both agents must belong to some faction that is in an ongoing
 * conflict. They must also not both have the perk already. Finally, at least one tracked conflict
 * must pair a faction of one agent with the opposite faction of the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.AgentBehaviour.Interactions;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.InnerConflict.Interactions
{
    public class ConflictInteractionService : IConflictInteractionService, IInitializable
    {
        private readonly IAgentInteractionService _agentInteractionService;
        private readonly IPerkService _perkService;
        private readonly IInnerConflictService _innerConflictService;

        /// <summary>
        /// Filled and emptied only by the status-change subscription in Initialize. It is read by
        /// FindOpposingConflictsForAgents to find conflicts that can set the two agents against
        /// each other.
        /// </summary>
        private readonly ISet<IInnerConflict> _conflictsInOngoingStatus = new HashSet<IInnerConflict>();

        public ConflictInteractionService(
            IAgentInteractionService agentInteractionService,
            IPerkService perkService,
            IInnerConflictService innerConflictService)
        {
            _agentInteractionService = agentInteractionService;
            _perkService = perkService;
            _innerConflictService = innerConflictService;
        }

        public void Initialize()
        {
            _agentInteractionService.OnAgentInteractedAsObservable()
                .Subscribe(OnAgentsInteracted)
                .AddToScene();

            _innerConflictService.OnInnerConflictStatusChangedAsObservable()
                .Subscribe(kvp =>
                {
                    var (conflict, status) = kvp;
                    // Every status other than Ongoing removes the conflict. Removing a conflict
                    // that is not in the HashSet does nothing.
                    if (status == InnerConflictStatus.Ongoing)
                    {
                        _conflictsInOngoingStatus.Add(conflict);
                    }
                    else
                    {
                        _conflictsInOngoingStatus.Remove(conflict);
                    }
                })
                .AddToScene();
        }

        private void OnAgentsInteracted(Tuple<Agent, Agent> agents)
        {
            var (agent1, agent2) = agents;
            // This is a cheap check through the conflict service. It rejects the pair before the
            // pairwise search below runs.
            if (!IsInFactionInOngoingConflict(agent1) || !IsInFactionInOngoingConflict(agent2)) return;
            // The pair is skipped only when both agents already argue. If just one has the perk,
            // Add is still called for the pair.
            if (_perkService.AgentHasPerk(agent1.Id, PerkType.Arguing) &&
                _perkService.AgentHasPerk(agent2.Id, PerkType.Arguing)) return;
            
            if(FindOpposingConflictsForAgents(agent1, agent2).Any()) AddArguingPerk(agent1, agent2);
        }

        private bool IsInFactionInOngoingConflict(Agent agent) => agent.Factions.AllFactions.Any(faction =>
            _innerConflictService.IsFactionInAnyConflictOfStatus(faction, InnerConflictStatus.Ongoing));

        private IEnumerable<IInnerConflict> FindOpposingConflictsForAgents(Agent agent1, Agent agent2)
        {
            var agent1Factions = agent1.Factions.AllFactions.ToList();
            var agent2Factions = agent2.Factions.AllFactions.ToList();
            
            // Both orders match. For example, if agent1 is in GreenFaith and agent2 is in
            // YellowFaith, a conflict with First YellowFaith and Second GreenFaith matches through
            // the second clause.
            return _conflictsInOngoingStatus.Where(conflict =>
                (agent1Factions.Contains(conflict.Participants.First.Type) &&
                 agent2Factions.Contains(conflict.Participants.Second.Type)) ||
                (agent1Factions.Contains(conflict.Participants.Second.Type) &&
                 agent2Factions.Contains(conflict.Participants.First.Type)));
        }

        /// <summary>
        /// A single call adds the perk with both agent ids.
        /// </summary>
        private void AddArguingPerk(Agent agent1, Agent agent2) =>
            _perkService.Add(PerkType.Arguing, agent1.Id, agent2.Id);
    }
}

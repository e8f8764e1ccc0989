/*
 * Serializable list of dead agents' ids that can also read data holding only the single agentId
 * field; ToModel resolves each id to an Agent through the caller's resolver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Persistence.Versioning;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.RandomExplorersDie
{
    [Serializable]
    public class RandomExplorersDieEffectResultDto : IJourneyEventEffectResultDto
    {
        [SerializeField] private int agentId;

        public RandomExplorersDieEffectResultDto(IEnumerable<int> agentIds)
        {
            this.agentIds = agentIds.ToList();
        }

        [IntroducedIn(VersionNumber.v0_37_0)]
        [SerializeField] private List<int> agentIds;

        /// <summary>
        /// Falls back to the single agentId when agentIds is null or empty, so data holding only
        /// agentId 12 yields [12].
        /// </summary>
        public List<int> AgentIds => agentIds is {Count: > 0}
            ? agentIds
            : new List<int> { agentId };

        public IJourneyEventEffectResult ToModel(Func<int, Agent> agentResolver)
        {
            return new RandomExplorersDieEffectResult(AgentIds.Select(agentResolver).ToList());
        }
    }
}

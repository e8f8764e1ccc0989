/*
 * Saves only the joined agent's id; ToModel turns it back into an Agent through the caller's
 * resolver, so that resolver has to handle every id this DTO can hold.
 */
using System;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ExplorerJoins
{
    [Serializable]
    public class ExplorerJoinsResultDto : IJourneyEventEffectResultDto
    {
        [SerializeField] private int agentId;

        public ExplorerJoinsResultDto(int agentId)
        {
            this.agentId = agentId;
        }

        public int AgentId => agentId;

        public IJourneyEventEffectResult ToModel(Func<int, Agent> agentResolver)
        {
            return new ExplorerJoinsEffectResult(agentResolver(agentId));
        }
    }
}

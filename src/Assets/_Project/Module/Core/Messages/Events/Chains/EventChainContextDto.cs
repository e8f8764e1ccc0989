/*
 * Serializable snapshot of an event chain context, keyed by its chain id, that keeps agents as
 * integer ids so it can be saved without object references.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Chains
{
    [Serializable]
    public class EventChainContextDto : IDto<EventChainId>
    {
        [SerializeField] EventChainId id;
        [SerializeField] QuadrantId quadrant;
        [SerializeField] int agent;
        [SerializeField] List<int> agents;
        
        // ReSharper disable once UnusedMember.Local
        public EventChainContextDto()
        {
        }


        public EventChainContextDto(
            EventChainId id,
            QuadrantId quadrant,
            int agent,
            List<int> agents)
        {
            this.id = id;
            this.quadrant = quadrant;
            this.agent = agent;
            // Keeps the caller's list reference, so later changes to that list show through
            // Agents.
            this.agents = agents;
        }

        public EventChainId Id => id;

        public QuadrantId Quadrant => quadrant;

        /// <summary>
        /// -1 when the context had no agent, as written by EventChainContext.ToDto.
        /// </summary>
        public int Agent => agent;

        public List<int> Agents => agents;
    }
}

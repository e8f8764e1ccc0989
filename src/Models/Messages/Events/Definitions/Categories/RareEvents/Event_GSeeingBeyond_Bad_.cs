/*
 * Defines the bad outcome of the seeing-beyond chain, a scheduled event with a single option. Its
 * eligibility check always succeeds, and as a side effect it stores on the context a random set of
 * agents not assigned to the spirit lodge, sized by channelingAgentsAmount. Confirming the option
 * gives every stored agent the shattered-mind perk, so the check must run on the same context
 * before the option is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [Serializable]
    public class GSeeingBeyondBad : EventDefinition, IScheduledEventDefinition
    {
        #region Properties

        public override EventId Id => EventId.GSeeingBeyondBad;

        public override EventType Type => EventType.Regular;

        public override EventChainId EventChainId => EventChainId.GSeeingBeyond;
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One };
        #endregion

        
        #region Header Options

        /// <summary>
        /// This value is passed as the count to TakeRandom when agents are chosen.
        /// </summary>
        [Header("Options")] [SerializeField] private int channelingAgentsAmount = 10;
        
        #endregion

        #region Methods

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Lodge workers are filtered out, so the perk lands on agents outside the spirit
            // lodge.
            context.Agents = environment.Agents
                .Where(agent => !agent.IsAssignedTo(BuildingType.SpiritLodge))
                .TakeRandom(channelingAgentsAmount);
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Copies the agents stored by ConditionsFulfilled into an array, so the perk is
            // applied to one fixed set.
            var agents = context.Agents.ToArray();
            effects.AddPerk(PerkType.GShatteredMind, agents);
        }
        #endregion
    }
}

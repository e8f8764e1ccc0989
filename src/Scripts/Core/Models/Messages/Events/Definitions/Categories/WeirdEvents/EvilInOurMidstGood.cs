/*
 * Defines the scheduled good outcome of the EvilInOurMidst chain. Its conditions always pass and
 * copy the chain's agent into the message context. Its single option removes that agent's
 * LowSpiritualWeird perk, raises every agent's spiritual need, and changes all agents' fear.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.WeirdEvents
{
    [Serializable]
    public class EvilInOurMidstGood : EventDefinition, IScheduledEventDefinition
    {
        public override EventId Id => EventId.EvilInOurMidstGood;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.EvilInOurMidst;

        [Header("Options")] 
        [SerializeField] private int spiritualNeedIncrease = 2;
        /// <summary>
        /// Fear change applied to all agents, -25 by default.
        /// </summary>
        [SerializeField] private int fearChange = -25;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // This copy makes context.Agent hold the agent EvilInOurMidst picked, and the option
            // below reads it from there.
            context.Agent = eventChainContext.Agent;
            return true;
        }

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One };

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Without the LowSpiritualWeird perk, this agent no longer qualifies as an
            // EvilInOurMidst candidate.
            effects.RemoveAgentPerk(PerkType.LowSpiritualWeird, context.Agent);
            effects.IncreaseNeedOfAllAgents(NeedType.Spiritual, spiritualNeedIncrease);
            effects.ChangeAllAgentsFear(fearChange);
        }
    }
}

/*
 * Decides whether a Control-faction event can start, and applies a perk for the chosen option.
 * ConditionsFulfilled puts a random agent into the context only when elapsed ticks, agent count,
 * an active Control faction and tribe discontent all reach their thresholds. Option one then adds
 * Decimation, option two adds OneTruth, and option three does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [Serializable]
    public class MeansOfControl : WeightedEventDefinition
    {
        #region Properties

        public override EventId Id => EventId.MeansOfControl;

        public override EventType Type => EventType.Regular;

        public override EventChainId EventChainId => EventChainId.MeansOfControl;
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] {EventOption.One, EventOption.Two, EventOption.Three};
        #endregion

        
        #region Header Conditions

        /// <summary>
        /// These thresholds are serialized, so each asset can override the defaults in the
        /// inspector.
        /// </summary>
        [Header("Conditions")] [SerializeField] private int minimumAgents = 3;
        
        [SerializeField] private int minimumTribeDiscontent = 25;
        
        [SerializeField] private int minimumTicks = 1440;

        #endregion

        #region Methods

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Each bound is inclusive. With the defaults, 1440 ticks and discontent 25 pass, while
            // 1439 ticks or discontent 24 reject the event.
            if (environment.TimeInTicks < minimumTicks || environment.Agents.Count() < minimumAgents ||
                !environment.IsFactionActive(FactionType.Control) || environment.TribeDiscontent < minimumTribeDiscontent)
            {
                return false;
            }
        
            // This line runs only after every check passes, so a rejected event leaves the
            // context's agent unchanged. The agent is drawn from all agents, not a filtered
            // subset.
            context.Agent = environment.Agents.TakeRandomOne();
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.Decimation);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.OneTruth); 
        }
        /// <summary>
        /// Option three is listed in AvailableOptions but applies no effect.
        /// </summary>
        public override void OptionThreeSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
        }
        #endregion
    }
}

/*
 * Defines a two-option weighted event. It becomes eligible only once enough time has passed, the
 * population is large enough, the green faction is active, enough green medicine is stored, and at
 * least one agent works at the spirit lodge. The eligibility check picks one lodge agent at random
 * and stores it on the message context. Option one spends green medicine and hands two follow-up
 * event ids, a bad and a good outcome on the same chain, with their chances to the effects
 * scheduler. Option two has no effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [Serializable]
    public class GSeeingBeyond : WeightedEventDefinition
    {
        #region Properties

        public override EventId Id => EventId.GSeeingBeyond;

        public override EventType Type => EventType.Regular;

        public override EventChainId EventChainId => EventChainId.GSeeingBeyond;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two };
        #endregion

        
        #region Header Conditions
        
        /// <summary>
        /// These thresholds are serialized, so values set in the Unity inspector replace the
        /// defaults shown here.
        /// </summary>
        [Header("Conditions")] [SerializeField] private int minimumTicks = 1440;
        
        [SerializeField] private int minGreenMedicine = 40;
        
        [SerializeField] private int minimumAgents = 12;
        
        #endregion
        
        #region Header Options

        /// <summary>
        /// These chances are read only in option one, where they become the values of the follow-up
        /// schedule.
        /// </summary>
        [Header("Options")] [SerializeField] private float goodChance = 0.5f;

        [SerializeField] private float badChance = 0.5f;
        
        #endregion
        
        
        #region Methods

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // The random pick runs before any other check, so it happens even when the event is
            // later rejected. A null result means no agent is assigned to the spirit lodge.
            var agent = environment.Agents.Where(agent => agent.IsAssignedTo(BuildingType.SpiritLodge)).TakeRandomOne();

            // Ticks, agent count and medicine are compared with <, so values exactly at the
            // threshold pass. For example, 1440 ticks, 12 agents and 40 medicine are eligible.
            if (environment.TimeInTicks < minimumTicks || environment.NumberOfAgents < minimumAgents || agent == null || 
                !environment.IsFactionActive(FactionType.GreenFaith) || environment.GetAmountInStorage(ResourceType.GreenMedicine) < minGreenMedicine)
            {
                return false;
            }
            
            // The agent is written to the context only on success, so a rejected check leaves the
            // context unchanged.
            context.Agent = agent;
            return true;
        }
        
        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // The cost reuses minGreenMedicine, so the eligibility threshold and the amount spent
            // are the same value: with the defaults, 40 is required and 40 is removed.
            effects.RemoveAmountFromStorage(ResourceType.GreenMedicine, minGreenMedicine);
            // Keys are the follow-up event ids and values are their chances. With the defaults
            // each is 0.5, which sums to 1.0.
            var scheduledEvents = new Dictionary<EventId, float>
            {
                [EventId.GSeeingBeyondBad] = badChance,
                [EventId.GSeeingBeyondGood] = goodChance
            };
            
            // The follow-ups are scheduled with a delay of zero ticks.
            effects.ScheduleEventsWithChance(scheduledEvents, ticksToShow: 0);
        }

        /// <summary>
        /// Declining is an empty handler: no resources are spent and nothing is scheduled.
        /// </summary>
        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
        }
        
        #endregion
    }
}

/*
 * Defines a weighted event that starts the EvilInOurMidst chain around one random agent who has
 * the LowSpiritualWeird perk and is not assigned to a spirit lodge. It requires someone else to
 * staff a spirit lodge, a minimum game time, a minimum population, and enough of at least one
 * medicine kind in that agent's quadrant. The chosen agent and quadrant go into the chain context,
 * where EvilInOurMidstGood and EvilInOurMidstBad read them. Options one to three spend one
 * medicine kind and schedule the good and bad follow-ups with configured chances. Option four
 * makes the agent disappear and changes every agent's fear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.WeirdEvents
{
    [Serializable]
    public class EvilInOurMidst : WeightedEventDefinition
    {
        public override EventId Id => EventId.EvilInOurMidst;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.EvilInOurMidst;

        [Header("Conditions")] 
        [SerializeField] private int minimumTicks = 24 * 60;
        [SerializeField] private int minimumAgents = 4;
        /// <summary>
        /// Serves both as the stock threshold in the conditions and as the amount an option one to
        /// three removes. With the default of 10, a quadrant holding 10 green medicine enables
        /// option one.
        /// </summary>
        [SerializeField] private int minimumMedicine = 10;
        
        [Header("Options")] 
        [SerializeField] private float goodChance = 0.5f;
        [SerializeField] private float badChance = 0.5f;
        /// <summary>
        /// Applied to all agents when option four is chosen. It is -10 by default.
        /// </summary>
        [SerializeField] private int fearChange = -10;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // The candidate is null when no agent matches, which the null check below handles.
            var agent = environment.Agents.Where(a =>
                environment.AgentHasPerk(a.Id, PerkType.LowSpiritualWeird) &&
                !a.IsAssignedTo(BuildingType.SpiritLodge)).TakeRandomOne();
            var anyAssignedToSpiritLodge = environment.Agents.Any(agent => agent.IsAssignedTo(BuildingType.SpiritLodge));
            // The null check comes first so that agent.QuadrantId is never read on null. The
            // medicine clause rejects only when all three kinds are below the minimum. For
            // example, a quadrant with 12 green, 3 yellow and 0 red passes.
            if (agent == null ||
                !anyAssignedToSpiritLodge ||
                environment.TimeInTicks < minimumTicks || 
                environment.Agents.Count() < minimumAgents ||
                (environment.GetAmountInStorage(ResourceType.GreenMedicine, agent.QuadrantId) < minimumMedicine &&
                 environment.GetAmountInStorage(ResourceType.YellowMedicine, agent.QuadrantId) < minimumMedicine &&
                 environment.GetAmountInStorage(ResourceType.RedMedicine, agent.QuadrantId) < minimumMedicine))
            {
                return false;
            }
            // The chain context carries the agent and quadrant to the follow-up events. The option
            // checks below read the quadrant from here.
            eventChainContext.Quadrant = agent.QuadrantId;
            eventChainContext.Agent = agent;
            context.Agent = eventChainContext.Agent;
            return true;
        }

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two,
            EventOption.Three,
            EventOption.Four
        };

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.GreenMedicine, minimumMedicine);
            effects.ScheduleEventsWithChance(
                new Dictionary<EventId, float>{
                    { EventId.EvilInOurMidstGood, goodChance },
                    { EventId.EvilInOurMidstBad, badChance }
                });
        }

        /// <summary>
        /// Enables option one only if the chain quadrant holds at least minimumMedicine green
        /// medicine. Options two and three apply the same rule to yellow and red.
        /// </summary>
        public override bool OptionOneConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            return environment.GetAmountInStorage(ResourceType.GreenMedicine, eventChainContext.Quadrant) >= minimumMedicine;
        }
  
        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.YellowMedicine, minimumMedicine);
            effects.ScheduleEventsWithChance(
                new Dictionary<EventId, float>{
                    { EventId.EvilInOurMidstGood, goodChance },
                    { EventId.EvilInOurMidstBad, badChance }
                });
        }
        
        public override bool OptionTwoConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            return environment.GetAmountInStorage(ResourceType.YellowMedicine, eventChainContext.Quadrant) >= minimumMedicine;
        }
        
        public override void OptionThreeSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.RedMedicine, minimumMedicine);
            effects.ScheduleEventsWithChance(
                new Dictionary<EventId, float>{
                    { EventId.EvilInOurMidstGood, goodChance },
                    { EventId.EvilInOurMidstBad, badChance }
                });
        }

        public override bool OptionThreeConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            return environment.GetAmountInStorage(ResourceType.RedMedicine, eventChainContext.Quadrant) >= minimumMedicine;
        }
        
        public override void OptionFourSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // The agent is the one stored in the chain context when the event passed its
            // conditions.
            effects.LetAgentDisappear(eventChainContext.Agent, DisappearingReason.Default);
            effects.ChangeAllAgentsFear(fearChange);
        }
    }
}

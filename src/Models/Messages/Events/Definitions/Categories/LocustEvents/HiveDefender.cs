/*
 * Defines a locust-disaster event in the SwarmStricken chain that always destroys
 * destroyedHuntersHalls Hunter's Halls. It lets the player either make the chain's agent
 * disappear, or keep that agent with a grudge perk plus a second perk added without a target.
 * ConditionsFulfilled mirrors CallOfTheHive but checks the Hunter's Hall count instead of the
 * disaster stage, rejects once CallOfTheHive was shown, and stores the chain's agent in the
 * message context. OnDisasterEnd clears only CostOfLeniency; HoldingAGrudge is left in place.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.LocustEvents
{
    [System.Serializable]
    public class HiveDefender : WeightedEventDefinition, IHasDisasterEndCallback
    {
        [Header("Conditions")]
        [SerializeField] private int minimumAgents = 3;
        /// <summary>
        /// Used both as the minimum Hunter's Hall count in the conditions and as the number that
        /// either option destroys, so with the default 2 a colony with exactly two halls loses
        /// both.
        /// </summary>
        [SerializeField] private int destroyedHuntersHalls = 2;
        [SerializeField] private int ticksSinceLastEvent = 1440;

        public override EventId Id => EventId.HiveDefender;
        public override EventType Type => EventType.Regular;

        public override EventChainId EventChainId => EventChainId.SwarmStricken;

        public DisasterType DisasterType => DisasterType.Locust;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two,
        };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            if (!environment.PerkIsActive(PerkType.LocustDisaster) ||
                !environment.EventWasShown(EventId.SwarmStricken, EventOption.Two, ticksSinceLastEvent) ||
                environment.EventWasShown(EventId.CallOfTheHive) ||
                environment.GetNumberOfBuildings(BuildingType.HuntersHall) < destroyedHuntersHalls ||
                environment.Agents.Count() < minimumAgents ||
                eventChainContext.Agent.IsDisappeared)
            {
                return false;
            }

            context.Agent = eventChainContext.Agent;
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.LetAgentDisappear(eventChainContext.Agent, DisappearingReason.Default);
            effects.DestroyRandomBuildingsOfType(destroyedHuntersHalls, BuildingType.HuntersHall);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context,
            IEventEffects effects, IEventChainContext eventChainContext)
        {
            // The grudge perk is attached only to the chain's agent, while CostOfLeniency is added
            // with no agent list.
            effects.AddPerk(PerkType.HoldingAGrudge, new[] {eventChainContext.Agent});
            effects.AddPerk(PerkType.CostOfLeniency);
            effects.DestroyRandomBuildingsOfType(destroyedHuntersHalls, BuildingType.HuntersHall);
        }

        public void OnDisasterEnd(IEventEffects effects)
        {
            effects.RemoveAllPerks(PerkType.CostOfLeniency);
        }
    }
}

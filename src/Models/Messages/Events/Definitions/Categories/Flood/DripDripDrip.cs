/*
 * Defines a flood-time event that is eligible only while the flood disaster perk is active, at
 * least one tent stands and the colony has enough agents. The player either pays wood to fix the
 * tents, which OptionOneConditionsMet allows only when the wood is on hand, or takes the leaky
 * tents perk. The class also implements the disaster-end callback for DisasterType Flood, so every
 * leaky tents perk is removed when the flood ends and option two's penalty lasts only for the
 * disaster.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Flood
{
    [System.Serializable]
    public class DripDripDrip : WeightedEventDefinition, IHasDisasterEndCallback
    {
        [Header("Tent Fix Cost")]
        [SerializeField]
        private int tentFixCost = 50;

        [Header("Conditions")]
        [SerializeField]
        private int minimumAgents = 2;

        public override EventId Id => EventId.DripDripDrip;

        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.LeakingTents;
        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] {EventOption.One, EventOption.Two};

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            if (!environment.PerkIsActive(PerkType.FloodDisaster))
                return false;

            if (environment.GetNumberOfBuildings(BuildingType.Tent) < 1)
                return false;

            if (environment.Agents.Count() < minimumAgents)
                return false;

            // The eligibility check writes a random agent, drawn from all agents, into the message
            // context as a side effect. It runs only after every rule has passed, and with the
            // minimumAgents default of 2 there are at least two agents to pick from.
            context.Agent = environment.Agents.TakeRandomOne();
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Wood, tentFixCost);
        }

        public override bool OptionOneConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Only wood in the Center quadrant counts; with the default cost of 50, holding 49
            // wood there returns false.
            return environment.GetAmountInStorage(ResourceType.Wood, QuadrantId.Center) >= tentFixCost;
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.LeakyTents);
        }

        public DisasterType DisasterType => DisasterType.Flood;

        public void OnDisasterEnd(IEventEffects effects)
        {
            effects.RemoveAllPerks(PerkType.LeakyTents);
        }
    }
}

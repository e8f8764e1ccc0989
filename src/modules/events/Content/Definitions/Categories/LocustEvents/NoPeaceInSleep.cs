/*
 * Defines a two-option locust event about disturbed sleep. Besides the locust perk, agent-count
 * and stage gates, it requires at least one tent to exist. ConditionsFulfilled stores one random
 * agent in the message context. Option one adds a colony-wide perk. Option two instead spends wood
 * and stone and is offered only when both stocks cover their costs. Through
 * IHasDisasterEndCallback, OnDisasterEnd removes the option-one perk when the locust disaster
 * ends, so that perk lasts only as long as the disaster.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages;
using RALVALOR.Core.Models.Messages.Events;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.LocustEvents
{
    [System.Serializable]
    public class NoPeaceInSleep : WeightedEventDefinition, IHasDisasterEndCallback
    {
        public override EventId Id => EventId.NoPeaceInSleep;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.NoPeaceInSleep;

        [SerializeField, Header("Conditions")]
        private int minimumAgents = 5;
        [SerializeField] private int minimumDisasterStage = 2;

        [SerializeField, Header("Options")]
        private int woodCost = 100;
        [SerializeField] private int stoneCost = 30;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two
        };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            if (!environment.PerkIsActive(PerkType.LocustDisaster) 
                || environment.Agents.Count() < minimumAgents 
                || environment.GetCurrentDisasterStageFor(DisasterType.Locust) < minimumDisasterStage
                || environment.GetNumberOfBuildings(BuildingType.Tent) < 1)
            {
                return false;
            }
            
            context.Agent = environment.Agents.TakeRandomOne();

            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.RestlessNights);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // Both resources are removed; OptionTwoConditionsMet checks both, so the option cannot
            // be picked when only one stock covers its cost.
            effects.RemoveAmountFromStorage(ResourceType.Wood, woodCost);
            effects.RemoveAmountFromStorage(ResourceType.Stone, stoneCost);
        }
        
        public override bool OptionTwoConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Both stocks must meet their costs. Under the defaults, 100 wood with only 29 stone
            // fails the check.
            return environment.GetAmountInStorage(ResourceType.Wood) >= woodCost 
                   && environment.GetAmountInStorage(ResourceType.Stone) >= stoneCost;
        }
        
        public DisasterType DisasterType => DisasterType.Locust;

        public void OnDisasterEnd(IEventEffects effects)
        {
            // Only RestlessNights needs removing, because option two adds no perk.
            effects.RemoveAllPerks(PerkType.RestlessNights);
        }
    }
}

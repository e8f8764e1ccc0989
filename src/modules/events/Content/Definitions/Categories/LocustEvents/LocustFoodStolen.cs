/*
 * Defines a two-option locust event in which a group of agents steals food. Besides the locust
 * perk, agent-count and stage gates, ConditionsFulfilled requires at least foodCost food in
 * storage. When the checks pass, it stores amountOfThieves random agents in the message context.
 * Option one pays the food and adds a colony-wide perk. Option two spends influence, adds a
 * different colony-wide perk and gives the stored thieves a discontent perk, so it relies on the
 * context.Agents set during the condition check.
 */
using System.Collections.Generic;
using System.Linq;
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
    public class LocustFoodStolen : WeightedEventDefinition
    {
        public override EventId Id => EventId.LocustFoodStolen;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.LocustFoodStolen;

        [SerializeField, Header("Conditions")]
        private int minimumAgents = 5;
        [SerializeField] private int minimumDisasterStage = 3;

        /// <summary>
        /// Number of agents drawn as thieves. With the defaults, minimumAgents (5) is larger than
        /// this value (3), so at least 5 agents are present whenever 3 are drawn.
        /// </summary>
        [SerializeField, Header("Thief Agents")]
        private int amountOfThieves = 3;

        [SerializeField, Header("Options")]
        private int foodCost = 50;
        [SerializeField] private int influenceCost = 10;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two
        };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // The food test mirrors OptionOneConditionsMet, so the event is only raised when
            // option one could be paid at that moment. Option one still keeps its own check for
            // the moment the player chooses.
            if (!environment.PerkIsActive(PerkType.LocustDisaster) ||
                environment.Agents.Count() < minimumAgents || 
                environment.GetCurrentDisasterStageFor(DisasterType.Locust) < minimumDisasterStage ||
                environment.GetAmountInStorage(ResourceType.Food) < foodCost)
            {
                return false;
            }

            context.Agents = environment.Agents.TakeRandom(amountOfThieves);
            
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Food, foodCost);
            effects.AddPerk(PerkType.ThievesAmongUs);
        }
        
        public override bool OptionOneConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // The comparison is inclusive: with foodCost 50, exactly 50 food enables option one.
            return environment.GetAmountInStorage(ResourceType.Food) >= foodCost;
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Influence, influenceCost);
            effects.AddPerk(PerkType.StrongLeadership);
            
            // Turns the thief agents stored by ConditionsFulfilled into an array for the
            // agent-targeted AddPerk call.
            var thiefAgents = context.Agents.ToArray();
            effects.AddPerk(PerkType.IncreasedDiscontent, thiefAgents);
        }
        
        public override bool OptionTwoConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // The comparison is inclusive: with influenceCost 10, exactly 10 influence enables
            // option two.
            return environment.GetAmountInStorage(ResourceType.Influence) >= influenceCost;
        }
    }
}

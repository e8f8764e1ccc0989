/*
 * Defines a three-option locust event in which a few agents are swayed toward one of two faith
 * factions. ConditionsFulfilled requires the locust perk and stage, at least minimumAgents agents,
 * and both GreenFaith and YellowFaith to be active. It then stores opinionChangedAgents random
 * agents in the message context as a list. Options one and two each add a colony-wide perk and
 * change every stored agent's opinion of one faction. Option three spends influence and is offered
 * only when enough influence is stored.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Factions;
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
    public class WhispersOfTheSwarm : WeightedEventDefinition
    {
        public override EventId Id => EventId.WhispersOfTheSwarm;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.WhispersOfTheSwarm;

        [SerializeField, Header("Conditions")]
        private int minimumAgents = 3;
        [SerializeField] private int minimumDisasterStage = 2;

        [SerializeField, Header("Options")]
        private int yellowOpinionIncrease = 15;
        [SerializeField] private int greenOpinionIncrease = 15;
        /// <summary>
        /// Number of agents whose opinion changes. With the defaults, minimumAgents (3) is larger
        /// than this value (2).
        /// </summary>
        [SerializeField] private int opinionChangedAgents = 2;
        [SerializeField] private int influenceCost = 10;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
        {
            EventOption.One,
            EventOption.Two,
            EventOption.Three
        };

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            if (!environment.PerkIsActive(PerkType.LocustDisaster) 
                || environment.GetCurrentDisasterStageFor(DisasterType.Locust) < minimumDisasterStage 
                || environment.Agents.Count() < minimumAgents
                || !environment.IsFactionActive(FactionType.GreenFaith)
                || !environment.IsFactionActive(FactionType.YellowFaith))
            {
                return false;
            }
            
            // ToList fixes the drawn agents once, so options one and two loop over the same agents
            // chosen here.
            context.Agents = environment.Agents.TakeRandom(opinionChangedAgents).ToList();

            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.ShepardWitnessed);
            foreach (var agent in context.Agents)
            {
                // Each stored agent gets the same change. With the defaults, both of the two
                // agents receive a change of 15 to their YellowFaith opinion.
                effects.ChangeFactionOpinion(agent, FactionType.YellowFaith, yellowOpinionIncrease);
            }
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.BeastChallenged);
            foreach (var agent in context.Agents)
            {
                // Same pattern as option one, but it changes the GreenFaith opinion by
                // greenOpinionIncrease.
                effects.ChangeFactionOpinion(agent, FactionType.GreenFaith, greenOpinionIncrease);
            }
        }

        public override void OptionThreeSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.RemoveAmountFromStorage(ResourceType.Influence, influenceCost);
        }
        
        public override bool OptionThreeConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // The comparison is inclusive: under the default cost, exactly 10 influence enables
            // option three.
            return environment.GetAmountInStorage(ResourceType.Influence) >= influenceCost;
        }
    }
}

/*
 * Defines a four-option weighted event centred on the hunters' hall. It is eligible after
 * minimumTicks, with at least minimumAgents agents, at least one hunters' hall building, and at
 * least one agent assigned there. Options one to three each grant a different perk: the first is
 * scoped to the hunters' hall and the other two are added without a building. Option four does
 * nothing. The randomly picked hunter serves only as a presence test and is never stored on the
 * context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [Serializable]
    public class MutatedAnimal : WeightedEventDefinition
    {
        #region Properties

        public override EventId Id => EventId.MutatedAnimal;

        public override EventType Type => EventType.Regular;

        public override EventChainId EventChainId => EventChainId.MutatedAnimal;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[]
            { EventOption.One, EventOption.Two, EventOption.Three, EventOption.Four };
        #endregion

        
        #region Header Conditions

        [Header("Conditions")] [SerializeField] private int minimumTicks = 1440;
        
        [SerializeField] private int minimumAgents = 2;
        
        #endregion

        #region Methods

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // The random pick is used only for its null check, which means no agent is assigned to
            // a hunters' hall.
            var agent = environment.Agents.Where(agent => agent.IsAssignedTo(BuildingType.HuntersHall)).TakeRandomOne();

            // A hall with nobody assigned still fails through the agent check. The tick and agent
            // bounds are inclusive, so 1440 ticks and 2 agents pass.
            if (environment.TimeInTicks < minimumTicks || environment.NumberOfAgents <
                minimumAgents || environment.GetNumberOfBuildings(BuildingType.HuntersHall) < 1 || agent == null)
            {
                return false;
            }

            // Returns true without setting context.Agent, so the options have no featured agent.
            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // This is the only option whose perk is scoped to a building.
            effects.AddPerk(PerkType.AnimalFrenzy, BuildingType.HuntersHall);
        }
        
        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.RavenousFlames); 
        }
        
        public override void OptionThreeSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.ShadowsEmbrace);
        }

        /// <summary>
        /// Empty handler: choosing this option changes nothing.
        /// </summary>
        public override void OptionFourSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
        }
        #endregion
    }
}

/*
 * Defines a two-option weighted event for the lumber camp, with the same check shape as the
 * hunters' hall mutated-animal event. It requires enough time, enough agents, at least one lumber
 * camp building and at least one agent assigned to it. Option one grants enchanted forest scoped
 * to the lumber camp; option two grants corrupted firewood without a building. Both options grant
 * a perk, and neither spends resources or uses the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [Serializable]
    public class StrangeTree : WeightedEventDefinition
    {
        #region Properties

        public override EventId Id => EventId.StrangeTree;

        public override EventType Type => EventType.Regular;

        public override EventChainId EventChainId => EventChainId.StrangeTree;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two };
        #endregion

        #region Header Conditions

        [Header("Conditions")]
        [SerializeField] private int minimumTicks = 1440;
        
        [SerializeField] private int minimumAgents = 2;
        
        #endregion
        
        #region Methods

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // The random pick is used only for its null check, which means no agent works at a
            // lumber camp. It is not stored on the context.
            var agent = environment.Agents.Where(agent => agent.IsAssignedTo(BuildingType.LumberCamp)).TakeRandomOne();

            // Both a lumber camp building and an agent assigned to it are required. A camp with
            // nobody assigned fails.
            if (environment.TimeInTicks < minimumTicks || environment.NumberOfAgents <
                minimumAgents || environment.GetNumberOfBuildings(BuildingType.LumberCamp) < 1 || agent == null)
            {
                return false;
            }

            return true;
        }
        
        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // The perk is scoped to the lumber camp; option two adds its perk without a building.
            effects.AddPerk(PerkType.EnchantedForest, BuildingType.LumberCamp);
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.CorruptedFirewood);
        }

        #endregion
    }
}

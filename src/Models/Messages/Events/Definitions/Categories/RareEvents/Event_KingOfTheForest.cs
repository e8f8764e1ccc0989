/*
 * Defines a two-option weighted event gated on the hunter count, total agents, elapsed time and
 * stored green medicine. Option one grants the forest-kings-gowns perk scoped to the hunters' hall
 * at no cost. Option two grants royal protection and spends the medicine that the check required.
 * The check stores nothing on the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [Serializable]
    public class KingOfTheForest : WeightedEventDefinition
    {
        #region Properties

        public override EventId Id => EventId.KingOfTheForest;

        public override EventType Type => EventType.Regular;

        public override EventChainId EventChainId => EventChainId.KingOfTheForest;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two };
        #endregion

        
        #region Header Conditions

        [Header("Conditions")]
        [SerializeField] private int minimumHunters = 2;
        
        [SerializeField] private int minimumAgents = 2;

        [SerializeField] private int timeInTicks = 1440;
        
        /// <summary>
        /// Serves as both the eligibility threshold and the price of option two.
        /// </summary>
        [SerializeField] private int greenMedicineCost = 20;
        #endregion

        #region Methods

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Counts agents assigned to the hunters' hall. The next line enumerates Agents a
            // second time to count everyone.
            var hunters = environment.Agents.Count(agent => agent.IsAssignedTo(BuildingType.HuntersHall));
            var agents = environment.Agents.Count();

            // The time comparison is strict, so at exactly 1440 ticks the event is not yet
            // eligible, while the other three comparisons are inclusive. For example, 2 hunters, 2
            // agents, 1441 ticks and 20 medicine pass.
            return hunters >= minimumHunters && agents >= minimumAgents && environment.TimeInTicks > timeInTicks && 
                   environment.GetAmountInStorage(ResourceType.GreenMedicine) >= greenMedicineCost;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // This option adds a perk scoped to the hunters' hall and removes no resources.
            effects.AddPerk(PerkType.ForestKingsGowns, BuildingType.HuntersHall);
        }
        
        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.RoyalProtection);
            // The perk is added before the cost is removed. The cost equals the threshold checked
            // in ConditionsFulfilled.
            effects.RemoveAmountFromStorage(ResourceType.GreenMedicine, greenMedicineCost);
        }
        #endregion
    }
}

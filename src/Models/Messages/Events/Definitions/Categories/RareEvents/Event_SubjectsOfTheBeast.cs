/*
 * Defines a two-option weighted event gated on time, population, unlocked green spiritual
 * upgrades, and stocks of green medicine and food. Option one also has its own condition method,
 * which rechecks the two stocks against the same thresholds. When chosen it spends exactly those
 * amounts and grants the luring-smoke perk. Option two does nothing. Because the thresholds double
 * as costs, changing minimumGreenMedicine or minimumFood changes both eligibility and price.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [Serializable]
    public class SubjectsOfTheBeast : WeightedEventDefinition
    {
        #region Properties

        public override EventId Id => EventId.SubjectsOfTheBeast;

        public override EventType Type => EventType.Regular;

        public override EventChainId EventChainId => EventChainId.SubjectsOfTheBeast;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two };
        #endregion

        #region Header Conditions

        [Header("Conditions")] [SerializeField]
        private int minimumAgents = 3;

        /// <summary>
        /// Compared against the number of unlocked upgrades in the green spiritual tree.
        /// </summary>
        [SerializeField] private int minimumGreenUpgrades = 1;

        [SerializeField] private int minimumGreenMedicine = 25;

        [SerializeField] private int minimumFood = 100;

        [SerializeField] private int minimumTicks = 1440;
        #endregion

        #region Methods

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // Every comparison is inclusive. With the defaults, 1440 ticks, 3 agents, 1 green
            // upgrade, 25 medicine and 100 food are enough.
            return environment.TimeInTicks >= minimumTicks && environment.Agents.Count() >= minimumAgents && 
                   environment.GetUnlockedSpiritualUpgradesInTree(SpiritualUpgrades.SpiritualUpgradeTreeType.Green) >= minimumGreenUpgrades &&
                   environment.GetAmountInStorage(ResourceType.GreenMedicine) >= minimumGreenMedicine &&
                   environment.GetAmountInStorage(ResourceType.Food) >= minimumFood;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // The amounts removed equal the thresholds: 25 green medicine and 100 food with the
            // defaults. The perk is added only after both removals.
            effects.RemoveAmountFromStorage(ResourceType.GreenMedicine, minimumGreenMedicine);
            effects.RemoveAmountFromStorage(ResourceType.Food, minimumFood);
            effects.AddPerk(PerkType.LuringSmoke);
        }
        
        /// <summary>
        /// Returns false when either stock is below the amount option one spends. Time, population
        /// and upgrades are not rechecked here.
        /// </summary>
        public override bool OptionOneConditionsMet(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            return environment.GetAmountInStorage(ResourceType.GreenMedicine) >= minimumGreenMedicine &&
                   environment.GetAmountInStorage(ResourceType.Food) >= minimumFood;
        }

        /// <summary>
        /// Empty handler: choosing this option spends nothing and grants nothing.
        /// </summary>
        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
        }
        #endregion
    }
}

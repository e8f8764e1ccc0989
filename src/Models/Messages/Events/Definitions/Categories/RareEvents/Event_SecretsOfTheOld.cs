/*
 * Defines a three-option weighted event that becomes eligible whenever at least one excavation
 * building exists. It has no time, population or resource gate and no serialized tuning fields.
 * Option one grants ancient medicine without a building scope, option two grants risky discoveries
 * scoped to excavation, and option three does nothing. Nothing is stored on the context.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.RareEvents
{
    [Serializable]
    public class SecretsOfTheOld : WeightedEventDefinition
    {
        #region Properties

        public override EventId Id => EventId.SecretsOfTheOld;

        public override EventType Type => EventType.Regular;

        public override EventChainId EventChainId => EventChainId.SecretsOfTheOld;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One, EventOption.Two, EventOption.Three
        };
        #endregion

        #region Methods

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            // This is the only condition, so the event can qualify from tick zero once an
            // excavation is built.
            return environment.GetNumberOfBuildings(BuildingType.Excavation) >= 1;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.AncientMedicine); 
        }

        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // The perk is scoped to excavation buildings, unlike option one.
            effects.AddPerk(PerkType.RiskyDiscoveries, BuildingType.Excavation);
        }

        /// <summary>
        /// Empty handler: choosing this option changes nothing.
        /// </summary>
        public override void OptionThreeSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
        }
        #endregion
    }
}

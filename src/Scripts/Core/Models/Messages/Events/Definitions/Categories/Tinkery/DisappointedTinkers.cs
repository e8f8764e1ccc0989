/*
 * Defines a scheduled event in the Tinkery green-medicine chain. It passes its conditions only
 * while the chain's quadrant holds fewer than 10 green medicine, option one of TinkersDelight has
 * not been shown, and at least one agent is assigned to a tinkery. Its single option adds a
 * HighDiscontent perk for the Tinkery building and destroys one random building.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Tinkery
{
    [Serializable]
    public class DisappointedTinkers : EventDefinition, IScheduledEventDefinition
    {
        public override EventId Id => EventId.DisappointedTinkers;
        public override EventType Type => EventType.Regular;
        public override EventChainId EventChainId => EventChainId.Tinkery_GreenMedicine;

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context,
            IEventChainContext eventChainContext)
        {
            // The quadrant is read from the chain context, which FoodForThough fills in when it
            // fires. The TinkersDelight check keeps this event from passing once that event's
            // first option has been shown.
            return environment.GetAmountInStorage(ResourceType.GreenMedicine, eventChainContext.Quadrant) < 10 &&
                   !environment.EventWasShown(EventId.TinkersDelight, EventOption.One) &&
                   environment.Agents.Any(agent => agent.IsAssignedTo(BuildingType.Tinkery));
        }

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] { EventOption.One };

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.HighDiscontent, BuildingType.Tinkery);
            // The candidate set is every value Enums.GetValues yields for BuildingType except
            // Tinkery, so the tinkery itself is never among the destroyed buildings.
            var lostBuilding = Enums.GetValues<BuildingType>().Where(type => type != BuildingType.Tinkery).ToArray();
            effects.DestroyRandomBuildings(1, lostBuilding);
        }
    }
}

/*
 * Defines a flood-time event that needs the flood perk, at least one green medicine farm, at least
 * one spirit lodge and a minimum agent count. It is ruled out once YBlessedByTheRain has been
 * shown. Option one grants the greater toads perk and option two has no effect.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Flood
{
    [System.Serializable]
    public class GBlessedByTheRain : WeightedEventDefinition
    {
        [Header("Conditions")]
        [SerializeField]
        private int minimumAgents = 2;


        public override EventId Id => EventId.GBlessedByTheRain;

        public override EventType Type => EventType.Regular;

        public override EventChainId EventChainId => EventChainId.GBlessedByTheRain;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] {EventOption.One, EventOption.Two};

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            if (!environment.PerkIsActive(PerkType.FloodDisaster))
                return false;

            // No option is passed here, unlike the check in FreeingTheWaters, so any showing of
            // YBlessedByTheRain blocks this event.
            if (environment.EventWasShown(EventId.YBlessedByTheRain))
                return false;

            if (environment.GetNumberOfBuildings(BuildingType.GreenMedicineFarm) < 1)
                return false;

            if (environment.GetNumberOfBuildings(BuildingType.SpiritLodge) < 1)
                return false;

            if (environment.Agents.Count() < minimumAgents)
                return false;

            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            // This class implements no disaster-end callback, so it does not clear the perk when
            // the flood ends.
            effects.AddPerk(PerkType.GreaterToads);
        }


        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
        }
    }
}

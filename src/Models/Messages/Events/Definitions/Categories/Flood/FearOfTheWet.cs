/*
 * Defines a flood-time event that needs the flood disaster perk, at least one building from a
 * fixed list of production and gathering types, and a minimum agent count. Option one grants the
 * keeping dry perk and option two does nothing. The disaster-end callback removes every keeping
 * dry perk when the flood ends. Unlike the tent event, the check stores no agent in the message
 * context.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.Categories.Flood
{
    [System.Serializable]
    public class FearOfTheWet : WeightedEventDefinition, IHasDisasterEndCallback
    {
        [Header("Conditions")]
        [SerializeField]
        private int minimumAgents = 2;


        public override EventId Id => EventId.FearOfTheWet;

        public override EventType Type => EventType.Regular;

        public override EventChainId EventChainId => EventChainId.FearOfTheWet;

        public override IEnumerable<EventOption> AvailableOptions { get; } = new[] {EventOption.One, EventOption.Two};

        public override bool ConditionsFulfilled(IMessageEnvironment environment, IMessageContext context, IEventChainContext eventChainContext)
        {
            if (!environment.PerkIsActive(PerkType.FloodDisaster))
                return false;

            // True as soon as any listed type has a building; because || short-circuits, the
            // remaining counts are skipped once a match is found. Covering another building type
            // means adding another clause here.
            var anyStorageBuilding = environment.GetNumberOfBuildings(BuildingType.LumberCamp) > 0
                || environment.GetNumberOfBuildings(BuildingType.StonePit) > 0
                || environment.GetNumberOfBuildings(BuildingType.CopperOreMine) > 0
                || environment.GetNumberOfBuildings(BuildingType.CopperFurnace) > 0
                || environment.GetNumberOfBuildings(BuildingType.GreenMedicineFarm) > 0
                || environment.GetNumberOfBuildings(BuildingType.YellowMedicineFarm) > 0
                || environment.GetNumberOfBuildings(BuildingType.RedMedicineFarm) > 0
                || environment.GetNumberOfBuildings(BuildingType.CropFarm) > 0
                || environment.GetNumberOfBuildings(BuildingType.CropField) > 0
                || environment.GetNumberOfBuildings(BuildingType.HuntersHall) > 0;

            if (!anyStorageBuilding)
                return false;

            if (environment.Agents.Count() < minimumAgents)
                return false;

            return true;
        }

        public override void OptionOneSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
            effects.AddPerk(PerkType.KeepingDry);
        }

        /// <summary>
        /// Choosing option two has no effect on the colony; it is still listed in AvailableOptions
        /// as the second answer.
        /// </summary>
        public override void OptionTwoSelect(IMessageEnvironment environment, IMessageContext context, IEventEffects effects, IEventChainContext eventChainContext)
        {
        }

        public DisasterType DisasterType => DisasterType.Flood;

        /// <summary>
        /// Runs for the flood DisasterType and removes all keeping dry perks, not just one, so the
        /// perk never outlives the flood.
        /// </summary>
        public void OnDisasterEnd(IEventEffects effects)
        {
            effects.RemoveAllPerks(PerkType.KeepingDry);
        }
    }
}

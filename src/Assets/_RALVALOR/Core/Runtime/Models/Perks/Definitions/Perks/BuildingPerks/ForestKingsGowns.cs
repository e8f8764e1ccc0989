/*
 * Perk definition for the hunters' hall. It adds food and spiritual need satisfaction values
 * applied after an animal kill, each registered under the same perk id with every restriction
 * array forwarded. GetModifications yields both collections in the order Apply adds them.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.BuildingPerks
{
    [Serializable]
    public class ForestKingsGowns : PerkDefinition
    {
        /// <summary>
        /// Integer amount registered as-is. The default adds 2 to food need satisfaction after a
        /// kill.
        /// </summary>
        [SerializeField] private int foodNeedSatisfactionOnAnimalKill = 2;
        /// <summary>
        /// Default of 2, registered as-is on the spiritual counterpart.
        /// </summary>
        [SerializeField] private int spiritualNeedSatisfactionOnAnimalKill = 2;

        public override PerkType Type => PerkType.ForestKingsGowns;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions = null,
            PhilosophyType[] philosophicalGroupRestrictions = null,
            BuildingType[] assignedBuildingRestrictions = null,
            QuadrantId[] quadrantRestrictions = null,
            FactionType[] factionRestrictions = null)
        {
            // Restriction arrays are forwarded in Apply's parameter order.
            modifiers.Buildings.HuntersHall.FoodNeedSatisfactionAfterAnimalKillModifications.Add(perkId,
                () => foodNeedSatisfactionOnAnimalKill, agentIdRestrictions, philosophicalGroupRestrictions,
                assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);

            // Same restriction arrays as the food modification, so both effects reach the same
            // agents.
            modifiers.Buildings.HuntersHall.SpiritualNeedSatisfactionAfterAnimalKillModifications.Add(perkId,
                () => spiritualNeedSatisfactionOnAnimalKill, agentIdRestrictions, philosophicalGroupRestrictions,
                assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            // Mirrors Apply's two Add calls.
            yield return modifiers.Buildings.HuntersHall.FoodNeedSatisfactionAfterAnimalKillModifications;
            yield return modifiers.Buildings.HuntersHall.SpiritualNeedSatisfactionAfterAnimalKillModifications;
        }
    }
}

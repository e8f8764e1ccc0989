/*
 * Perk definition that, when applied, adds a medicine-per-percent-progress value to the excavation
 * modifiers under the perk's id. GetModifications reports that same collection so callers can find
 * what the perk touched.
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
    public class AlchemicalCopper : PerkDefinition
    {
        /// <summary>
        /// Inspector-tunable value used by the lambda in Apply. The lambda captures this instance,
        /// so each call reads the field's current value rather than a copy taken when Apply ran.
        /// </summary>
        [SerializeField] private float medicineProducedPerPercentOfProgress = 1f;

        public override PerkType Type => PerkType.AlchemicalCopper;

        public override void Apply(PerkId perkId, Modifiers modifiers,Func<int> ticksActive,
            int[] agentIdRestrictions = null,
            PhilosophyType[] philosophicalGroupRestrictions = null,
            BuildingType[] assignedBuildingRestrictions = null,
            QuadrantId[] quadrantRestrictions = null,
            FactionType[] factionRestrictions = null)
        {
            // Only the id and value are passed here, so none of the restriction arrays Apply
            // receives reach this modification.
            modifiers.Buildings.Excavation.MedicineProducedPerPercentProgressModifications
                .Add(perkId, () => medicineProducedPerPercentOfProgress);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.Excavation.MedicineProducedPerPercentProgressModifications;
        }
    }
}

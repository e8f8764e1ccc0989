/*
 * Perk definition that registers two unrestricted modifications under one perk id: a
 * medicine-per-percent-progress value on excavation and a negative ruin-tile light offset.
 * GetModifications yields both collections in the same order Apply adds to them.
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
    public class AncientMedicine : PerkDefinition
    {
        [SerializeField] private float medicineProducedPerPercentOfProgress = 1f;
        /// <summary>
        /// Stored as a positive reduction and negated in Apply. With the default of 1, the
        /// registered offset is -1.
        /// </summary>
        [SerializeField] private int ruinTileLightOffsetReduction = 1;

        public override PerkType Type => PerkType.AncientMedicine;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions = null,
            PhilosophyType[] philosophicalGroupRestrictions = null,
            BuildingType[] assignedBuildingRestrictions = null,
            QuadrantId[] quadrantRestrictions = null,
            FactionType[] factionRestrictions = null)
        {
            modifiers.Buildings.Excavation.MedicineProducedPerPercentProgressModifications
                .Add(perkId, () => medicineProducedPerPercentOfProgress);
            // The sign flip happens inside the lambda, so the stored field stays positive. No
            // restriction arrays are forwarded, so the offset is registered without per-agent,
            // building, quadrant or faction filters.
            modifiers.Tiles.RuinTileLightOffsetModifications.Add(perkId, () => -ruinTileLightOffsetReduction);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            // Yields the same two collections Apply writes into. If Apply gains or loses a
            // modification, this list has to match it.
            yield return modifiers.Buildings.Excavation.MedicineProducedPerPercentProgressModifications;
            yield return modifiers.Tiles.RuinTileLightOffsetModifications;
        }
    }
}

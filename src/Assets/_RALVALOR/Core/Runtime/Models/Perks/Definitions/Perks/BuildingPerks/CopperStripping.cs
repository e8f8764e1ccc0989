/*
 * Perk definition that adds copper production per percent of excavation progress and, alongside
 * it, a positive production-time value on the excavation task. Both modifications forward every
 * restriction array Apply receives, so they cover the same filtered set. GetModifications yields
 * the two collections in the order Apply adds them.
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
    public class CopperStripping : PerkDefinition
    {
        /// <summary>
        /// Default 1, registered as-is on the excavation copper-per-percent collection.
        /// </summary>
        [SerializeField] private float copperProductionPerPercentOfExcavationProgress = 1f;
        /// <summary>
        /// Positive value with no sign flip. The default registers +0.25 on the excavation task's
        /// production time, not a reduction.
        /// </summary>
        [SerializeField] private float excavationProductionTimeIncrease = .25f;

        public override PerkType Type => PerkType.CopperStripping;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions = null,
            PhilosophyType[] philosophicalGroupRestrictions = null,
            BuildingType[] assignedBuildingRestrictions = null,
            QuadrantId[] quadrantRestrictions = null,
            FactionType[] factionRestrictions = null)
        {
            // Restriction arrays are passed in the same order as Apply's parameters.
            modifiers.Buildings.Excavation.CopperProducedPerPercentProgressModifications.Add(perkId,
                () => copperProductionPerPercentOfExcavationProgress, agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);

            // Targets the excavation Task's time collection, which is a separate object from the
            // copper production collection on the excavation modifiers above.
            modifiers.Buildings.Excavation.Task.ProductionTimeModifications.Add(perkId,
                () => excavationProductionTimeIncrease, agentIdRestrictions, philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        /// <summary>
        /// Yields both collections touched by Apply, in the same order.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.Excavation.CopperProducedPerPercentProgressModifications;
            yield return modifiers.Buildings.Excavation.Task.ProductionTimeModifications;
        }
    }
}

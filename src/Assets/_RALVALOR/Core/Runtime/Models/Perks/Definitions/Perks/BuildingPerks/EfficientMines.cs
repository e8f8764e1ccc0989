/*
 * Perk definition for the copper ore mine. It adds stone produced per copper ore produced and
 * lowers the mine task's production outcome. Both modifications forward all restriction arrays, so
 * the gain and the cut reach the same filtered set. GetModifications yields the two collections in
 * Apply's order.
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
    public class EfficientMines : PerkDefinition
    {
        /// <summary>
        /// Default of 0.25 stone per copper ore, registered as-is.
        /// </summary>
        [SerializeField] private float stoneProducedPerCopperOreProduced = .25f;
        /// <summary>
        /// Positive magnitude, negated in Apply. The default is registered as -0.25 on the mine's
        /// production outcome.
        /// </summary>
        [SerializeField] private float copperOreMineProductionOutcomeDecrease = .25f;

        public override PerkType Type => PerkType.EfficientMines;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions = null,
            PhilosophyType[] philosophicalGroupRestrictions = null,
            BuildingType[] assignedBuildingRestrictions = null,
            QuadrantId[] quadrantRestrictions = null,
            FactionType[] factionRestrictions = null)
        {
            // Passes restriction arrays in the same order as Apply's parameters.
            modifiers.Buildings.CopperOreMine.StoneProducedPerCopperOreProducedModifications.Add(perkId,
                () => stoneProducedPerCopperOreProduced, agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);

            // Writes into the mine Task's outcome collection, which is separate from the
            // stone-per-ore collection on the mine modifiers above.
            modifiers.Buildings.CopperOreMine.Task.ProductionOutcomeModifications.Add(perkId,
                () => -copperOreMineProductionOutcomeDecrease,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            // Must stay in step with Apply's two Add calls.
            yield return modifiers.Buildings.CopperOreMine.StoneProducedPerCopperOreProducedModifications;
            yield return modifiers.Buildings.CopperOreMine.Task.ProductionOutcomeModifications;
        }
    }
}

/*
 * Perk definition with two effects under one id. It adds a shadow-death probability multiplier
 * keyed to assigned buildings, and it adds an unrestricted fear-reduction-per-food value to the
 * hunters' hall. GetModifications yields both collections in the order Apply uses them.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Balancings.Death.Shadow;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.BuildingPerks
{
    [Serializable]
    public class AnimalFrenzy : PerkDefinition
    {
        /// <summary>
        /// Default 0.25, handed to the ProbabilityMultiplier member of ShadowDeathModifiers through
        /// the selector in Apply.
        /// </summary>
        [SerializeField] private float agentShadowDeathProbabilityMultiplier = .25f;
        [SerializeField] private float fearReductionPerFoodProduced = 2f;

        public override PerkType Type => PerkType.AnimalFrenzy;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions = null,
            PhilosophyType[] philosophicalGroupRestrictions = null,
            BuildingType[] assignedBuildingRestrictions = null,
            QuadrantId[] quadrantRestrictions = null,
            FactionType[] factionRestrictions = null)
        {
            // Uses AddAssignedBuilding rather than Add. The lambda takes a ShadowDeathModifiers
            // and picks its ProbabilityMultiplier as the target, and a second lambda supplies the
            // value. Only assignedBuildingRestrictions is forwarded; the agent, philosophy,
            // quadrant and faction arrays are not.
            modifiers.Death.ShadowDeath.ProbabilityModifications.AddAssignedBuilding(perkId,
                (ShadowDeathModifiers m) => m.ProbabilityMultiplier,
                () => agentShadowDeathProbabilityMultiplier,
                assignedBuildingRestrictions);
            
            // No restriction arrays are passed. With the default, 2 is registered as the fear
            // reduction per food produced.
            modifiers.Buildings.HuntersHall.FearReductionPerFoodProducedModifications.Add(perkId, () => fearReductionPerFoodProduced);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            // Yields the whole ProbabilityModifications collection, not just the multiplier entry
            // chosen in Apply.
            yield return modifiers.Death.ShadowDeath.ProbabilityModifications;
            yield return modifiers.Buildings.HuntersHall.FearReductionPerFoodProducedModifications;
        }
    }
}

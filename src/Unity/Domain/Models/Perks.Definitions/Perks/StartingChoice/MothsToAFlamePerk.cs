using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents.Variations;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.StartingChoice
{
    /// <summary>
    /// Starting-choice perk that adds a tunable amount to tribe growth for each step of fire radius
    /// above one. Apply registers a single getter under the perk id, and GetModifications yields
    /// that collection.
    /// </summary>
    [Serializable]
    public class MothsToAFlamePerk : PerkDefinition
    {
        /// <summary>
        /// Default 0.02 per step. It is read through a lambda, so inspector edits apply to later
        /// evaluations.
        /// </summary>
        [SerializeField] private float tribeGrowthIncreasePerFireRadiusAboveOne = 0.02f;

        public override PerkType Type => PerkType.MothsToAFlame;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionType[] factionRestrictions)
        {
            // Only the perk id and the getter are passed. The restriction arrays Apply receives
            // are not forwarded, so this growth offset is not limited to particular agents,
            // buildings, quadrants or factions.
            modifiers.TribeGrowth.GrowthOffsetPerFireRadiusAboveOneModifications.Add(perkId,
                () => tribeGrowthIncreasePerFireRadiusAboveOne);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.TribeGrowth.GrowthOffsetPerFireRadiusAboveOneModifications;
        }
    }
}

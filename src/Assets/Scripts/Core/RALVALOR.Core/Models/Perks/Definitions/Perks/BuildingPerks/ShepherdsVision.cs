/*
 * Gives cheaper progress in the yellow spiritual upgrade tree and a flat yellow faith opinion
 * bonus. Apply looks up the yellow tree's modifiers through GetTreeModifiers and adds to the
 * opinion offsets for the yellow faith faction, both with the full restriction set.
 * GetModifications yields one tree cost list and one opinion offset list.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Balancing = RALVALOR.Core.Balancings;
using Modifications = RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Quadrants;
using FactionModels = RALVALOR.Core.Models.Factions;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.BuildingPerks
{
    /// <summary>
    /// Cheaper self improvement in the yellow upgrade tree and increase yellow faith opinion.
    /// </summary>
    [Serializable]
    public class ShepherdsVision : PerkDefinition
    {
        /// <summary>
        /// Apply negates this, so the default adds -0.2 to the yellow tree's progress cost
        /// multiplier list.
        /// </summary>
        [SerializeField]
        private float spiritualProgressCostDecrease = 0.2f; // 20% cheaper self improvements

        /// <summary>
        /// Added unnegated as an integer opinion offset, +25 by default.
        /// </summary>
        [SerializeField]
        private int yellowOpinionOffset = 25;

        public override PerkType Type => PerkType.ShepherdsVision;

        public override void Apply(PerkId perkId, Balancing.Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, FactionModels.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionModels.FactionType[] factionRestrictions)
        {
            // The tree type is chosen here by enum, so a different tree would need a matching
            // change in GetModifications.
            modifiers.SpiritualUpgrades.GetTreeModifiers(Models.SpiritualUpgrades.SpiritualUpgradeTreeType.Yellow).ProgressCostMultiplierModifications.Add(perkId, () => -spiritualProgressCostDecrease, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
            modifiers.Agent.Opinions.YellowFaithFaction.OffsetModifications.Add(perkId, () => yellowOpinionOffset, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Balancing.Modifiers modifiers)
        {
            yield return modifiers.SpiritualUpgrades.GetTreeModifiers(Models.SpiritualUpgrades.SpiritualUpgradeTreeType.Yellow).ProgressCostMultiplierModifications;
            yield return modifiers.Agent.Opinions.GetModifiersForFaction(FactionModels.FactionType.YellowFaith).OffsetModifications;
        }
    }
}

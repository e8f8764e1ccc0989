/*
 * Defines the yellow end of the yellow-green schism perk: it registers two negated values on the
 * Yellow spiritual upgrade tree's modifiers, one for the progress cost multiplier and one for the
 * relic cost offset, and passes no restriction arrays. GetModifications fetches the same tree and
 * yields the same two collections.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.SpiritualUpgrades;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.InnerConflicts.ReligiousSchism.YellowGreen
{
    [Serializable]
    public class YgReligiousSchismYEndPerk : PerkDefinition
    {
        [SerializeField]
        private int relicCostReduction = 1;

        /// <summary>
        /// Because 33f is a float, 33f / 100 uses float division and gives 0.33 by default.
        /// </summary>
        [SerializeField]
        private float progressCostReduction = 33f / 100;

        public override PerkType Type => PerkType.YgReligiousSchismYellowEnd;

        public override void Apply(
            PerkId perkId,
            Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions,
            PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            // The fields hold positive reductions and the lambdas negate them on each call, so
            // with the defaults the collections receive -0.33 and -1.
            modifiers.SpiritualUpgrades
                .GetTreeModifiers(SpiritualUpgradeTreeType.Yellow)
                .ProgressCostMultiplierModifications
                .Add(
                    perkId,
                    () => -1 * this.progressCostReduction);

            modifiers.SpiritualUpgrades
                .GetTreeModifiers(SpiritualUpgradeTreeType.Yellow)
                .RelicCostOffsetModifications
                .Add(
                    perkId,
                    () => -1 * this.relicCostReduction);
        }

        /// <summary>
        /// Looks up the tree again with the same SpiritualUpgradeTreeType.Yellow; changing the tree
        /// in Apply without changing it here would make this method yield collections the perk
        /// never wrote to.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.SpiritualUpgrades
                .GetTreeModifiers(SpiritualUpgradeTreeType.Yellow)
                .ProgressCostMultiplierModifications;
            yield return modifiers.SpiritualUpgrades
                .GetTreeModifiers(SpiritualUpgradeTreeType.Yellow)
                .RelicCostOffsetModifications;
        }
    }
}

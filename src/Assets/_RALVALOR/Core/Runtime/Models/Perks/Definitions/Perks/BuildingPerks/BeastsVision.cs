/*
 * Perk definition that acts on the green spiritual-upgrade tree and green faith opinions. It
 * lowers the green tree's progress cost multiplier and raises the offset of agents' green faith
 * faction opinion. Both modifications get the full set of restriction arrays Apply receives.
 * GetModifications looks the green tree up again to yield the same collections.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.SpiritualUpgrades;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.BuildingPerks
{
    [Serializable]
    public class BeastsVision : PerkDefinition
    {
        /// <summary>
        /// Stored as a positive decrease. Apply negates it, so the default of 0.2 is registered as
        /// -0.2 on the progress cost multiplier.
        /// </summary>
        [SerializeField] private float spiritualProgressCostDecrease = .2f;
        /// <summary>
        /// Added as a positive opinion offset. With the default, 25 is registered.
        /// </summary>
        [SerializeField] private int greenOpinionOffset = 25;

        public override PerkType Type => PerkType.BeastsVision;

        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions = null,
            PhilosophyType[] philosophicalGroupRestrictions = null,
            BuildingType[] assignedBuildingRestrictions = null,
            QuadrantId[] quadrantRestrictions = null,
            FactionType[] factionRestrictions = null)
        {
            // GetTreeModifiers selects the green tree's modifiers. The value lambda returns the
            // negated field, so the cost change moves downward while the field stays positive.
            modifiers.SpiritualUpgrades.GetTreeModifiers(SpiritualUpgradeTreeType.Green)
                .ProgressCostMultiplierModifications.Add(perkId, () => -spiritualProgressCostDecrease, agentIdRestrictions,
                    philosophicalGroupRestrictions,
                    assignedBuildingRestrictions,
                    quadrantRestrictions,
                    factionRestrictions);

            // Same restriction arrays as the tree modification, so both effects reach the same
            // filtered set of agents.
            modifiers.Agent.Opinions.GreenFaithFaction.OffsetModifications.Add(perkId, () => greenOpinionOffset,
                agentIdRestrictions,
                philosophicalGroupRestrictions,
                assignedBuildingRestrictions,
                quadrantRestrictions,
                factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            // Looks the green tree up again instead of storing the result from Apply. The tree
            // type here must stay the same as in Apply.
            yield return modifiers.SpiritualUpgrades.GetTreeModifiers(SpiritualUpgradeTreeType.Green)
                .ProgressCostMultiplierModifications;
            yield return modifiers.Agent.Opinions.GreenFaithFaction.OffsetModifications;
        }
    }
}

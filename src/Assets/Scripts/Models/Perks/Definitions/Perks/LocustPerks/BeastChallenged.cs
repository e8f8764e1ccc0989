/*
 * Grants a perk that lowers the Green spiritual-upgrade tree's progress cost multiplier and also
 * lowers cohesion. Apply registers both effects under the perk id and passes the caller's
 * restriction arrays through unchanged. GetModifications yields the same two collections that
 * Apply adds to, so edit the two methods together whenever an effect is added or removed.
 */
using System;
using System.Collections.Generic;

using RALVALOR.Core.Attributes;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.SpiritualUpgrades;

using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.LocustPerks
{
    [Serializable]
    public class BeastChallenged : PerkDefinition
    {
        /// <summary>
        /// Stored as a positive fraction and negated in Apply, so the default 0.1 becomes a -0.1
        /// entry on the progress cost multiplier.
        /// </summary>
        [SerializeField]
        private float spiritualUpgradeMultiplier = .1f;

        /// <summary>
        /// Stored as a positive magnitude and negated in Apply, so the default 15 is registered as
        /// -15. A negative value entered here would raise cohesion instead.
        /// </summary>
        [SerializeField]
        private int cohesionNegativeOffset = 15;

        public override PerkType Type => PerkType.BeastChallenged;

        public override void Apply(PerkId perkId,
                                   Modifiers modifiers,
                                   Func<int> ticksActive,
                                   int[] agentIdRestrictions,
                                   PhilosophyType[] philosophicalGroupRestrictions,
                                   BuildingType[] assignedBuildingRestrictions,
                                   QuadrantId[] quadrantRestrictions,
                                   FactionType[] factionRestrictions)
        {
            // The value is passed as a lambda that reads the field each time it is invoked, so a
            // changed serialized value shows up on the next evaluation instead of being fixed at
            // Apply time.
            modifiers.SpiritualUpgrades.GetTreeModifiers(SpiritualUpgradeTreeType.Green)
                     .ProgressCostMultiplierModifications
                     .Add(perkId,
                          () => -spiritualUpgradeMultiplier,
                          agentIdRestrictions,
                          philosophicalGroupRestrictions,
                          assignedBuildingRestrictions,
                          quadrantRestrictions,
                          factionRestrictions);

            modifiers.Cohesion.CohesionOffsetModifications
                     .Add(perkId,
                          () => -cohesionNegativeOffset,
                          agentIdRestrictions,
                          philosophicalGroupRestrictions,
                          assignedBuildingRestrictions,
                          quadrantRestrictions,
                          factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.SpiritualUpgrades.GetTreeModifiers(SpiritualUpgradeTreeType.Green)
                                  .ProgressCostMultiplierModifications;
            
            yield return modifiers.Cohesion.CohesionOffsetModifications;
        }
    }
}

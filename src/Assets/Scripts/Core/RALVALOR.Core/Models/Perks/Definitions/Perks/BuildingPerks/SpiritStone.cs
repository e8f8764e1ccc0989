/*
 * Adds a single entry to the spirit lodge ritual's spiritual upgrade progress list, using every
 * restriction passed to Apply. The value is read from the serialized field each time the lambda
 * runs. GetModifications yields that one list.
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
    /// Spiritual upgrade stations are more effective.
    /// </summary>
    [Serializable]
    public class SpiritStone : PerkDefinition
    {
        /// <summary>
        /// Passed unchanged, not negated or offset. Unlike the fractional fields in the other
        /// perks, the default is 1.1, and the collection decides how it combines with the list's
        /// other entries.
        /// </summary>
        [SerializeField]
        private float spiritualUpgradeModification = 1.1f;

        public override PerkType Type => PerkType.SpiritStone;

        public override void Apply(PerkId perkId, Balancing.Modifiers modifiers, Func<int> ticksActive, int[] agentIdRestrictions, FactionModels.Philosophical.PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionModels.FactionType[] factionRestrictions)
        {
            modifiers.Buildings.SpiritLodge.Ritual.SpiritualUpgradesProgressModifications.Add(perkId, () => spiritualUpgradeModification, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Balancing.Modifiers modifiers)
        {
            yield return modifiers.Buildings.SpiritLodge.Ritual.SpiritualUpgradesProgressModifications;
        }
    }
}

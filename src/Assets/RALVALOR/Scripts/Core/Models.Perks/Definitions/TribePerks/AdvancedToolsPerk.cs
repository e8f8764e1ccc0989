/*
 * Advanced tools tribe perk: adds a refund fraction offset to all buildings under the given
 * PerkId, ignoring ticksActive and every restriction array.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.TribePerks
{
    [Serializable]
    public class AdvancedTools : PerkDefinition
    {
        public override PerkType Type => PerkType.AdvancedTools;
        
        /// <summary>
        /// The default of 0.5 is registered as this perk's refund fraction entry; the lambda reads
        /// this serialized field each time the entry is evaluated, so the value used is the field's
        /// value at that moment, not at Apply time.
        /// </summary>
        [SerializeField]
        private float buildingRefundFractionOffsetIncrease = .5f;
        
        public override void Apply(PerkId perkId,
            Modifiers modifiers,
            Func<int> ticksActive,
            int[] agentIdRestrictions,
            PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions)
        {
            modifiers.Buildings.AllBuildings.RefundFractionModifications.Add(
                perkId,
                () => buildingRefundFractionOffsetIncrease);
        }
        
        /// <summary>
        /// Yields the one collection Apply writes to.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Buildings.AllBuildings.RefundFractionModifications;
        }
    }
}

/*
 * Adds a positive influence-gain entry under the perk id when applied, and reports the
 * influence-gain modifications collection it touches.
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

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.Journey
{
    [Serializable]
    public class BoarSkullPerk : PerkDefinition
    {
        public override PerkType Type => PerkType.Journey_BoarSkull;

        /// <summary>
        /// Default 0.1, editable through Unity serialization. It is stored positive and passed
        /// unchanged, so a negative setting would flip the entry's sign.
        /// </summary>
        [SerializeField] float influenceGainIncrease = 0.1f;
        
        public override void Apply(PerkId perkId,
            Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions, FactionType[] factionRestrictions)
        {
            // The selector m => m.IncreaseMultiplier chooses which member of the entry takes the
            // value. The lambda reads the field on every call.
            modifiers.InfluenceGain.Modifications.Add(perkId, m => m.IncreaseMultiplier, 
                () => influenceGainIncrease,
                agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions,
                quadrantRestrictions);
        }

        /// <summary>
        /// Yields the one collection Apply writes into.
        /// </summary>
        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.InfluenceGain.Modifications;
        }
    }
}

using System;
using System.Collections.Generic;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents.Variations;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions.Perks.PersonalityPerks.SingleTraitPerks
{
    /// <summary>
    /// Personality perk for agents at conscientiousness -3 that lowers their discontent by an
    /// amount set in the inspector. Apply adds one modification under the perk id, and
    /// GetModifications yields that single collection.
    /// </summary>
    [Serializable]
    public class NoDisgust : PerkDefinition, IPersonalityPerkDefinition
    {
        /// <summary>
        /// This value is stored negative and passed on unchanged, so the default offsets discontent
        /// by -10. A positive value here would raise discontent instead.
        /// </summary>
        [SerializeField]
        private int agentDiscontentOffset = -10;

        public override PerkType Type => PerkType.NoDisgust;

        public bool Matches(IBasicTraits basicTraits)
        {
            // Absolute min.
            return basicTraits.Conscientiousness.Value == -3;
        }
        
        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionType[] factionRestrictions)
        {
            // The lambda reads the field each time it is evaluated rather than copying it when
            // Apply runs. An inspector edit made after Apply is therefore still picked up.
            modifiers.Agent.Discontent.Modifications.Add(perkId,
                () => agentDiscontentOffset,
                agentIdRestrictions,
                philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Discontent.Modifications;
        }
    }
}

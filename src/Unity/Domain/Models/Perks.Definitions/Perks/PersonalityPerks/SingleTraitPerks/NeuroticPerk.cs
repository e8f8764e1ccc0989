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
    /// Personality perk for agents whose neuroticism equals exactly 3. Once applied, it raises
    /// their fear and their discontent by offsets set in the inspector. Apply registers each value
    /// under the perk id in two modifier collections. GetModifications yields the same two
    /// collections in the same order.
    /// </summary>
    [Serializable]
    public class Neurotic : PerkDefinition, IPersonalityPerkDefinition
    {
        /// <summary>
        /// Added to the agent's fear offset. The default of 5 is read through a lambda, so an
        /// inspector edit reaches later evaluations.
        /// </summary>
        [SerializeField]
        private int agentFearOffset = 5;

        /// <summary>
        /// Added unchanged to discontent, so the default of 5 raises it. A negative value would
        /// lower discontent instead.
        /// </summary>
        [SerializeField]
        private int agentDiscontentOffset = 5;

        public override PerkType Type => PerkType.Neurotic;

        public bool Matches(IBasicTraits basicTraits)
        {
            // The test is exact equality, so a neuroticism value of 2 does not match.
            return basicTraits.Neuroticism.Value == 3;
        }
        
        public override void Apply(PerkId perkId, Modifiers modifiers, Func<int> ticksActive,
            int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantRestrictions, FactionType[] factionRestrictions)
        {
            // Both additions receive the same restriction arrays, so fear and discontent change
            // for the same set of agents.
            modifiers.Agent.Fear.FearOffsetModifications.Add(perkId,
                () => agentFearOffset,
                agentIdRestrictions,
                philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);

            modifiers.Agent.Discontent.Modifications.Add(perkId,
                () => agentDiscontentOffset,
                agentIdRestrictions,
                philosophicalGroupRestrictions, assignedBuildingRestrictions, quadrantRestrictions, factionRestrictions);
        }

        public override IEnumerable<IModifications> GetModifications(Modifiers modifiers)
        {
            yield return modifiers.Agent.Fear.FearOffsetModifications;
            yield return modifiers.Agent.Discontent.Modifications;
        }
    }
}
